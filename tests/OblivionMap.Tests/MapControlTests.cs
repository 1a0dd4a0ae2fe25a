/*
 * Drives a MapControl end to end through its UI. Each test opens a map under its own name, then
 * clicks toolbar buttons, menu items and tree nodes, or invokes protected handlers by name. It
 * checks marker visibility, zoom, scroll position, the search tree and what was saved to disk.
 * Private controls are reached by their field names via Get, so renaming a designer field breaks
 * these tests. The assertions assume the opened map holds three markers named Alpha, Beta and
 * Gamma on a 600 by 400 image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static OblivionMap.Tests.TestHost;

namespace OblivionMap.Tests
{
    public class MapControlTests
    {
        static ToolStripButton TypeButton(MapControl map, MarkerIconType type)
        {
            // Finds the type button whose Tag holds the enum value as an int. First throws if no
            // button carries that type.
            return Get<ToolStrip>(map, "toolStrip1").Items.OfType<ToolStripButton>().First(b => b.Tag != null && (int)b.Tag == (int)type);
        }

        static string[] SearchLeaves(MapControl map)
        {
            // Collects only the second-level node texts, which are the marker entries; top-level
            // nodes are skipped.
            TreeView tree = Get<TreeView>(Get<SearchMarkerControl>(map, "searchControl1"), "treeObjects");
            return tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => n.Text).ToArray();
        }

        [Fact]
        public void MapTabDrawsMarkersWithStateBorderAndCaption()
        {
            MapControl map = Open("Show");
            string file = Path.Combine(Path.GetTempPath(), "show.png");
            // The map is saved to a file so pixels can be sampled from what was actually drawn.
            map.SaveMapImage(file);

            Assert.Equal(3, map.Objects.Count);
            Assert.All(map.Objects, m => Assert.NotNull(m.Icon));
            using (Bitmap drawn = new Bitmap(file))
            {
                MarkerControl active = Marker(map, "Alpha");
                // The pixel 9 below a marker's location is expected to lie on the border drawn for
                // its state: green for Alpha and yellow for Beta.
                Assert.Equal(Color.Green.ToArgb(), drawn.GetPixel(active.MarkerLocation.X, active.MarkerLocation.Y + 9).ToArgb());
                MarkerControl visited = Marker(map, "Beta");
                Assert.Equal(Color.Yellow.ToArgb(), drawn.GetPixel(visited.MarkerLocation.X, visited.MarkerLocation.Y + 9).ToArgb());
            }
        }

        [Fact]
        public void SaveMapWritesTheViewAsAnImage()
        {
            MapControl map = Open("SaveImage");
            string file = Path.Combine(Path.GetTempPath(), "saved-map.png");
            map.SaveMapImage(file);
            using (Image saved = Image.FromFile(file))
            {
                // The saved image is the visible view, so its size equals the picture control's
                // size rather than the map's.
                Assert.Equal(map.pictureBrowserControl1.Size, saved.Size);
            }
        }

        [Fact]
        public void ZoomFollowsTrackBarAndCtrlKeypadKeysWithinRange()
        {
            MapControl map = Open("Zoom");
            // Setting ZoomPercent must reach both the picture control and the percent label.
            map.ZoomPercent = 200;
            Assert.Equal(200, map.pictureBrowserControl1.ZoomPercent);
            Assert.Equal("200%", Get<Label>(map, "lblPercent").Text);

            // Ctrl with keypad plus or minus steps the zoom by 10: 200 goes to 210 and back to
            // 200.
            Call(map.pictureBrowserControl1, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Add));
            Assert.Equal(210, map.ZoomPercent);
            Call(map.pictureBrowserControl1, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Subtract));
            Assert.Equal(200, map.ZoomPercent);

            map.ZoomPercent = 300;
            // At 300 a further step is refused and both values stay at 300, which makes 300 the
            // upper bound.
            Call(map.pictureBrowserControl1, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Add));
            Assert.Equal(300, map.ZoomPercent);
            Assert.Equal(300, map.pictureBrowserControl1.ZoomPercent);
        }

        [Fact]
        public void DragPansAndMiniMapFramesTheViewAndCentresOnClick()
        {
            MapControl map = Open("Pan");
            // At 300% the 600 by 400 map becomes 1800 by 1200, the sizes used in the expected
            // numbers below.
            map.ZoomPercent = 300;
            CaldeLor.PictureBrowserControl view = map.pictureBrowserControl1;
            // A left drag from (100,100) to (40,70) moves the content with the mouse, so the view
            // scrolls 60 right and 30 down. AutoScrollPosition reports this as (-60,-30).
            Call(view, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 100, 100, 0));
            Call(view, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 40, 70, 0));
            Call(view, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 40, 70, 0));
            Assert.Equal(new Point(-60, -30), view.AutoScrollPosition);

            LittleMapControl littleMap = Get<LittleMapControl>(map, "littleMapControl1");
            Rectangle frame = Get<Rectangle>(littleMap, "m_ViewRect");
            // The frame is the scroll offset scaled by mini-map width over zoomed width, using
            // integer division. For example, a 193-wide mini-map gives 60*193/1800 = 6.
            Assert.Equal(60 * littleMap.Width / 1800, frame.X);
            Assert.Equal(view.Width * littleMap.Width / 1800, frame.Width);

            // A click at the mini-map centre is scaled back to zoomed coordinates (x*1800/width),
            // and half the view size is subtracted so that point ends up centred. The expected
            // AutoScrollPosition is the negation of that offset.
            Call(littleMap, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, littleMap.Width / 2, littleMap.Height / 2, 0));
            Point centre = new Point(littleMap.Width / 2 * 1800 / littleMap.Width - view.Width / 2, littleMap.Height / 2 * 1200 / littleMap.Height - view.Height / 2);
            Assert.Equal(new Point(-centre.X, -centre.Y), view.AutoScrollPosition);

            // The library's own picture form opens the map beside the exe.
            using (CaldeLor.Form1 form1 = new CaldeLor.Form1())
            {
                Assert.NotNull(Get<CaldeLor.PictureBrowserControl>(form1, "pictureBrowserControl1").OriginalImage);
            }
        }

        [Fact]
        public void TypeButtonsAndTypeMenuShowAndHideMarkers()
        {
            MapControl map = Open("Types");
            // Clicking the Cave button turns that type off. Beta, a cave, disappears from the map
            // and from the search tree, while Alpha stays.
            TypeButton(map, MarkerIconType.Cave).PerformClick();
            Assert.False(Marker(map, "Beta").MarkerVisible);
            Assert.True(Marker(map, "Alpha").MarkerVisible);
            Assert.DoesNotContain(SearchLeaves(map), t => t.StartsWith("Beta"));

            // The three menu items run in sequence: the first hides every marker and the second
            // shows every marker. The third, run while all are shown, hides them all, which is
            // consistent with inverting the selection.
            Get<ToolStripMenuItem>(map, "снятьВыборСоВсехToolStripMenuItem").PerformClick();
            Assert.All(map.Objects, m => Assert.False(m.MarkerVisible));
            Get<ToolStripMenuItem>(map, "выбратьВсеToolStripMenuItem").PerformClick();
            Assert.All(map.Objects, m => Assert.True(m.MarkerVisible));
            Get<ToolStripMenuItem>(map, "инвертироватьВыборToolStripMenuItem").PerformClick();
            Assert.All(map.Objects, m => Assert.False(m.MarkerVisible));
            // The state buttons are no marker types: the type menu leaves them as they are.
            Assert.True(Get<ToolStripButton>(map, "tsbAvtive").Checked);
        }

        [Fact]
        public void TypeListPanelHidesUncheckedTypeAndSelectAllShowsAgain()
        {
            MapControl map = Open("TypeList");
            MarkerTypesFilterControl list = Get<MarkerTypesFilterControl>(map, "markerTypesFilterControl1");
            TreeView tree = Get<TreeView>(list, "treeObjTypes");
            // The type list has one node per MarkerIconType, and each node's Tag holds its enum
            // value.
            Assert.Equal(Enum.GetValues(typeof(MarkerIconType)).Length, tree.Nodes.Count);

            // Unchecking a node must hide that type on the map, uncheck the matching toolbar
            // button and drop its markers from the search tree.
            tree.Nodes.Cast<TreeNode>().First(n => (MarkerIconType)n.Tag == MarkerIconType.Cave).Checked = false;
            Assert.False(Marker(map, "Beta").MarkerVisible);
            Assert.False(TypeButton(map, MarkerIconType.Cave).Checked);
            Assert.DoesNotContain(SearchLeaves(map), t => t.StartsWith("Beta"));

            // The handler is wrapped to count raises. Setting chkbxAll to false must raise the
            // event exactly once, and it ends with Cave shown again on both the map and the
            // toolbar.
            int raised = 0;
            EventHandler changed = list.EventCheckedObjectTypeChanged;
            list.EventCheckedObjectTypeChanged = (s, e) => { raised++; changed(s, e); };
            Get<CheckBox>(list, "chkbxAll").Checked = false;
            Assert.Equal(1, raised);
            Assert.True(Marker(map, "Beta").MarkerVisible);
            Assert.True(TypeButton(map, MarkerIconType.Cave).Checked);

            // Checking chkbxUnCheckAll hides every marker.
            Get<CheckBox>(list, "chkbxUnCheckAll").Checked = true;
            Assert.All(map.Objects, m => Assert.False(m.MarkerVisible));
        }

        [Fact]
        public void StateButtonsHideTheirMarkers()
        {
            MapControl map = Open("States");
            // Each state button toggles the markers in that state. Hiding visited hides only Beta;
            // after the other two states are also hidden nothing shows, and clicking visited again
            // brings Beta back.
            Get<ToolStripButton>(map, "tsbVisited").PerformClick();
            Assert.False(Marker(map, "Beta").MarkerVisible);
            Assert.True(Marker(map, "Alpha").MarkerVisible);
            Get<ToolStripButton>(map, "tsbAvtive").PerformClick();
            Get<ToolStripButton>(map, "tsbUnVisited").PerformClick();
            Assert.All(map.Objects, m => Assert.False(m.MarkerVisible));
            Get<ToolStripButton>(map, "tsbVisited").PerformClick();
            Assert.True(Marker(map, "Beta").MarkerVisible);
        }

        [Fact]
        public void TitlesButtonHidesCaptions()
        {
            MapControl map = Open("Titles");
            // One click turns captions off on every marker and clears IsShowTitles.
            Get<ToolStripButton>(map, "tsbTitles").PerformClick();
            Assert.All(map.Objects, m => Assert.False(m.ShowCaption));
            Assert.False(map.IsShowTitles);
        }

        [Fact]
        public void SearchFiltersVisibleMarkersAndDoubleClickSelectsAndScrolls()
        {
            MapControl map = Open("Search");
            // A fixed client size gives the view known dimensions for the scroll and visibility
            // checks below.
            map.FindForm().ClientSize = new Size(500, 450);
            SearchMarkerControl search = Get<SearchMarkerControl>(map, "searchControl1");
            // Matching ignores case, since "AMM" finds Gamma. Each entry's text is the caption
            // followed by the type description in brackets.
            Get<TextBox>(search, "txtSearch").Text = "AMM";
            Assert.Equal(new[] { "Gamma [Руины форта]" }, SearchLeaves(map));

            TreeView tree = Get<TreeView>(search, "treeObjects");
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            // Double-clicking an entry makes its marker the one in the edit panel, and scrolls the
            // view so the marker falls inside the visible area.
            Call(tree, "OnDoubleClick", EventArgs.Empty);
            Assert.Same(Marker(map, "Gamma"), Get<MarkerEditControl>(map, "markerEditControl1").MarkerControl);
            Assert.True(map.pictureBrowserControl1.AutoScrollPosition.X < 0);
            Assert.True(new Rectangle(Point.Empty, map.pictureBrowserControl1.VisibleAreaSize).Contains(Marker(map, "Gamma").MarkerLocation));
        }

        [Fact]
        public void ClickedMarkerIsEditedRedrawnAndSaved()
        {
            MapControl map = Open("Edit");
            // Clicking a marker loads it into the edit panel.
            ClickMarker(map, Marker(map, "Beta"));
            MarkerEditControl edit = Get<MarkerEditControl>(map, "markerEditControl1");
            Assert.Equal("Beta", Get<TextBox>(edit, "txtName").Text);

            Get<TextBox>(edit, "txtName").Text = "Beta2";
            // Combo indexes are set from enum values, matching the index-to-enum casts in
            // MarkerEditControl.
            Get<ComboBox>(edit, "cmbType").SelectedIndex = (int)MarkerIconType.Tavern;
            Get<ComboBox>(edit, "cmbState").SelectedIndex = (int)MarkerActiveType.Active;
            Get<TextBox>(edit, "txtDescription").Text = "changed";
            // Apply must both change the marker and save it. The file is re-read through a fresh
            // ObjectsReader, and the search tree must show the new name and type.
            Get<Button>(edit, "btnApply").PerformClick();

            MarkerControl saved = new MarkersReaders.ObjectsReader("Edit", map.pictureBrowserControl1.CurrentImageSize).MarkerControls.Find(m => m.Caption == "Beta2");
            Assert.Equal(MarkerIconType.Tavern, saved.ObjectType);
            Assert.Equal(MarkerActiveType.Active, saved.ActiveType);
            Assert.Equal("changed", saved.Description);
            Assert.Contains("Beta2 [Таверна/конюшня]", SearchLeaves(map));
        }

        [Fact]
        public void ContextMenuAddsUserMarkAtClickedPoint()
        {
            MapControl map = Open("Add");
            // A right-button press at (60,40) on the 600 by 400 map fixes the point the menu item
            // uses, so the new marker's percents are 60/600 and 40/400, both 0.1.
            Call(map.pictureBrowserControl1, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 60, 40, 0));
            Get<ToolStripMenuItem>(map, "toolStripMenuItem1").PerformClick();

            // The new marker is appended after the three loaded ones, is visible, and becomes the
            // marker in the edit panel.
            MarkerControl added = map.Objects[3];
            Assert.Equal(MarkerIconType.UserMark, added.ObjectType);
            Assert.Equal(60.0 / 600, added.XPercent, 6);
            Assert.Equal(40.0 / 400, added.YPercent, 6);
            Assert.True(added.MarkerVisible);
            Assert.Same(added, Get<MarkerEditControl>(map, "markerEditControl1").MarkerControl);
        }

        [Fact]
        public void RightClickOnSelectedMarkerDeletesItAfterConfirmAndSaves()
        {
            MapControl map = Open("Delete");
            MarkerControl beta = Marker(map, "Beta");
            // The first click selects Beta. A right click on the selected marker must cancel the
            // map's own context menu in its Opening handler.
            ClickMarker(map, beta);
            ClickMarker(map, beta, MouseButtons.Right);
            System.ComponentModel.CancelEventArgs opening = new System.ComponentModel.CancelEventArgs();
            Call(map, "contextMenuStrip1_Opening", map, opening);
            Assert.True(opening.Cancel);

            // The confirmation box is answered Yes before the marker's delete item is clicked.
            OnNextDialog(f => f.DialogResult = DialogResult.Yes);
            beta.contextMenuStrip1.Items[0].PerformClick();

            Assert.Null(Marker(map, "Beta"));
            // The marker is gone from the map, and the re-read file holds the remaining two.
            Assert.Equal(2, new MarkersReaders.ObjectsReader("Delete", map.pictureBrowserControl1.CurrentImageSize).MarkerControls.Count);
        }
    }
}

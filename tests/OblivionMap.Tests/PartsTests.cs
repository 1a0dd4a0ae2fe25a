/*
 * Exercises several individual parts: a marker's photo panel together with its add dialog and file
 * copying into Images beside the exe, the dock panels' fold buttons, the marker file round trip
 * and its culture handling, and colour parsing. Modal dialogs are answered by OnNextDialog
 * callbacks registered before the click that opens them. A registration made inside such a
 * callback answers a message box raised from within that dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static OblivionMap.Tests.TestHost;

namespace OblivionMap.Tests
{
    public class PartsTests
    {
        static void AddPhoto(MarkerPhotosControl photos, string path, bool copy)
        {
            // The callback is queued before the click opens the modal dialog. It fills in the path
            // and copy flag, then presses OK.
            OnNextDialog(f =>
            {
                Get<TextBox>(f, "txtFilePath").Text = path;
                Get<CheckBox>(f, "chkbxCopyFile").Checked = copy;
                Get<Button>(f, "btnOK").PerformClick();
            });
            Get<ToolStripButton>(photos, "tsbAddPhoto").PerformClick();
        }

        [Fact]
        public void PhotosAreAddedCopiedBrowsedAndDeleted()
        {
            MapControl map = Open("Photos");
            MarkerControl alpha = Marker(map, "Alpha");
            ClickMarker(map, alpha);
            MarkerPhotosControl photos = Get<MarkerPhotosControl>(map, "markerPhotosControl1");
            ToolStripLabel info = Get<ToolStripLabel>(photos, "tslInfo");
            string first = Path.Combine(Path.GetTempPath(), "photo-" + Guid.NewGuid() + ".png");
            string second = Path.Combine(Path.GetTempPath(), "photo-" + Guid.NewGuid() + ".png");
            // Two small PNGs with unique temp names, so copies into Images do not clash with files
            // left by earlier runs.
            new Bitmap(8, 8).Save(first, ImageFormat.Png);
            new Bitmap(8, 8).Save(second, ImageFormat.Png);

            AddPhoto(photos, first, true);
            // With copy on, the stored link is the copy's path under Images, not the source path.
            string copy = Path.Combine(Application.StartupPath, "Images", Path.GetFileName(first));
            Assert.Equal("1/1", info.Text);
            Assert.Equal(new[] { copy }, alpha.PhotoLinks);
            Assert.True(File.Exists(copy));

            // A copy that fails (the name is taken in Images/) is reported and adds no link.
            System.Windows.Forms.Timer copyError = null;
            // The inner registration answers the error message raised while the dialog is open.
            // Its timer is stopped after the click so it is not left pending for a later dialog.
            OnNextDialog(f =>
            {
                copyError = OnNextDialog(message => message.DialogResult = DialogResult.OK, f);
                Get<TextBox>(f, "txtFilePath").Text = first;
                Get<CheckBox>(f, "chkbxCopyFile").Checked = true;
                Get<Button>(f, "btnOK").PerformClick();
            });
            Get<ToolStripButton>(photos, "tsbAddPhoto").PerformClick();
            copyError.Stop();
            Assert.Equal(new[] { copy }, alpha.PhotoLinks);

            // The second photo is linked in place without a copy and becomes the current one,
            // giving 2/2.
            AddPhoto(photos, second, false);
            Assert.Equal("2/2", info.Text);
            Image shown = Get<PictureBox>(photos, "pictureBox1").Image;
            Get<ToolStripButton>(photos, "tsbPrevPhoto").PerformClick();
            Assert.Equal("1/2", info.Text);
            // The photo shown before is released, with its file.
            Assert.Throws<ArgumentException>(() => shown.Width);

            // Confirming deletion of the current photo, the copied first one, removes its link and
            // its file and leaves 1/1.
            OnNextDialog(f => f.DialogResult = DialogResult.Yes);
            Get<ToolStripButton>(photos, "tsbDelPhoto").PerformClick();
            Assert.False(File.Exists(copy));
            Assert.Equal(new[] { second }, alpha.PhotoLinks);
            Assert.Equal("1/1", info.Text);
        }

        [Fact]
        public void PhotoDialogRefusesEmptyPath()
        {
            AddMarkerPhotoForm dialog = new AddMarkerPhotoForm();
            DialogResult afterOk = DialogResult.Abort;
            OnNextDialog(f =>
            {
                // Nothing fills in the path, so pressing OK shows the message, which the inner
                // callback answers. afterOk records that OK left DialogResult at None, and Cancel
                // then closes the dialog so ShowDialog returns.
                OnNextDialog(message => message.DialogResult = DialogResult.OK, f);
                Get<Button>(f, "btnOK").PerformClick();
                afterOk = f.DialogResult;
                f.DialogResult = DialogResult.Cancel;
            });
            Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
            Assert.Equal(DialogResult.None, afterOk);
        }

        [Fact]
        public void DockPanelsFoldAndUnfold()
        {
            CaldeLor.DockPanelControl dock = new CaldeLor.DockPanelControl();
            CaldeLor.DockTextPanelControl panel = new CaldeLor.DockTextPanelControl();
            panel.Dock = DockStyle.Top;
            dock.MainPanel.Controls.Add(panel);
            Form form = Show(new Panel());
            dock.Dock = DockStyle.Right;
            form.Controls.Add(dock);
            int width = dock.Width, height = panel.Height;

            // The dock button folds the panel to 9 pixels wide, and a second click restores the
            // earlier width.
            Get<Button>(dock, "btn").PerformClick();
            Assert.Equal(9, dock.Width);
            Get<Button>(dock, "btn").PerformClick();
            Assert.Equal(width, dock.Width);

            // A text panel folds to 25 pixels high even with a 100-pixel MinimumSize. Unfolding
            // restores both its height and that minimum.
            panel.MinimumSize = new Size(0, 100);
            Get<Button>(panel, "btn").PerformClick();
            Assert.Equal(25, panel.Height);
            Get<Button>(panel, "btn").PerformClick();
            Assert.Equal(height, panel.Height);
            Assert.Equal(new Size(0, 100), panel.MinimumSize);
            form.Dispose();
        }

        [Fact]
        public void SavedMarkersReadBackWithEveryField()
        {
            MapControl map = Open("RoundTrip");
            MarkerControl beta = Marker(map, "Beta");
            // The values test the writer: 1/3 needs round-trip precision, and the description
            // contains XML special characters.
            beta.XPercent = 1.0 / 3;
            beta.Description = "a <b> & \"c\"";
            beta.MapGate = "Elsewhere";
            beta.PhotoLinks.Add("/tmp/one.png");
            map.SaveObjects();

            // Index 1 is Beta in file order. Its Y of 0.2 and its Visited state come unchanged
            // from the test data.
            MarkerControl read = new MarkersReaders.ObjectsReader("RoundTrip", new Size(600, 400)).MarkerControls[1];
            Assert.Equal("Beta", read.Caption);
            Assert.Equal(MarkerIconType.Cave, read.ObjectType);
            Assert.Equal(MarkerActiveType.Visited, read.ActiveType);
            Assert.Equal(1.0 / 3, read.XPercent);
            Assert.Equal(0.2, read.YPercent);
            Assert.Equal("a <b> & \"c\"", read.Description);
            Assert.Equal("Elsewhere", read.MapGate);
            Assert.Equal(new[] { "/tmp/one.png" }, read.PhotoLinks);
        }

        [Fact]
        public void MarkersWithDotDecimalsReadUnderCommaCulture()
        {
            WriteMap("Culture");
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // ru-RU uses a comma as the decimal separator, so the values written with dots must
            // still parse. The culture is restored in finally so other tests are not affected.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
            try
            {
                List<MarkerControl> read = new MarkersReaders.ObjectsReader("Culture", new Size(600, 400)).MarkerControls;
                Assert.Equal(0.3, read[1].XPercent);
                Assert.Equal(0.2, read[1].YPercent);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ColoursParseByNameOrHexAndOtherwiseAreEmpty()
        {
            // Colour names are trimmed and matched. Six hex digits, with or without #, give an
            // opaque colour. Text that cannot be parsed yields Color.Empty.
            Assert.Equal(Color.Green, Options.GetColorFromString(" Green "));
            Assert.Equal(Color.FromArgb(255, 0, 128, 0).ToArgb(), Options.GetColorFromString("008000").ToArgb());
            Assert.Equal(Color.FromArgb(255, 255, 0, 0).ToArgb(), Options.GetColorFromString("#FF0000").ToArgb());
            Assert.Equal(Color.Empty, Options.GetColorFromString("not a colour"));
            Assert.Equal(Color.Empty, Options.GetColorFromString(""));
        }
    }
}

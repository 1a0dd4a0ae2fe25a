/*
 * These tests drive the program through MainForm, AboutForm and FullControl. Each test prepares or
 * removes the settings file and clears the static FullControl.Options, then builds and shows a
 * form and pumps messages with Application.DoEvents. It then reads private fields through the
 * TestHost helpers to check which map tabs are open and what state they hold. The tests share the
 * settings file and that static field, so each test disposes its forms, and those that write
 * settings delete the file at the end.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using static OblivionMap.Tests.TestHost;

namespace OblivionMap.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void StartOpensDefaultCyrodiilTabWithItsMarkers()
        {
            // With no settings file and the static options cleared, the new form has to load its
            // settings again and falls back to the defaults instead of reusing what another test
            // left.
            File.Delete(Options.OptionsFilePath());
            FullControl.Options = null;
            MainForm form = new MainForm();
            form.Show();
            // Lets the pending show and layout messages run so the map tabs exist before they are
            // read.
            Application.DoEvents();

            List<MapControl> maps = MapControls(Get<FullControl>(form, "fullControl1"));
            XmlDocument doc = new XmlDocument();
            doc.Load(MarkersReaders.ObjectsReader.DataPath("Cyrodiil"));
            Assert.Single(maps);
            Assert.Equal("Cyrodiil", maps[0].ObjectName);
            // Every marker element in the Cyrodiil data file must become exactly one marker object
            // on the tab.
            Assert.Equal(doc.DocumentElement.SelectNodes("marker").Count, maps[0].Objects.Count);
            form.Dispose();

            // A settings file that is not well-formed is reported and gives the defaults too.
            File.WriteAllText(Options.OptionsFilePath(), "<Options><AppOptions>");
            // Cleared again because the first form filled the static options, and the broken file
            // would otherwise never be read.
            FullControl.Options = null;
            // With other tests' forms still open, Mono's message box may close by itself, so the
            // answer is stopped once the form is built.
            Timer answer = OnNextDialog(message => message.DialogResult = DialogResult.OK);
            form = new MainForm();
            answer.Stop();
            Assert.Equal("Cyrodiil", MapControls(Get<FullControl>(form, "fullControl1"))[0].ObjectName);
            form.Dispose();
            // Removed so that later tests do not meet the malformed file and its error message.
            File.Delete(Options.OptionsFilePath());
        }

        [Fact]
        public void ClosingSavesMarkersAndSettingsThatTheNextStartRestores()
        {
            WriteMap("Closing");
            // Both form-state lists are emptied, so the size checked after the restart can only
            // come from what closing this form saves.
            Options options = DefaultOptionsFor("Closing");
            options.formStates = new List<Options.FormState>();
            options.Maps[0].formStates = new List<Options.FormState>();
            options.Save();
            FullControl.Options = null;
            MainForm form = new MainForm();
            form.Show();
            Application.DoEvents();
            MapControl map = MapControls(Get<FullControl>(form, "fullControl1"))[0];
            map.ZoomPercent = 300;
            // WinForms reads AutoScrollPosition back as negative offsets, which is why the
            // restored value is expected as (-100, -50).
            map.pictureBrowserControl1.AutoScrollPosition = new Point(100, 50);
            map.IsShowTitles = false;
            Marker(map, "Alpha").Caption = "Renamed";
            form.Size = new Size(700, 560);
            // Close, not Dispose, is used so the form's closing path runs and writes the markers
            // and settings.
            form.Close();

            // Cleared so the next form reads the file that closing just wrote.
            FullControl.Options = null;
            MainForm next = new MainForm();
            next.Show();
            Application.DoEvents();
            MapControl restored = MapControls(Get<FullControl>(next, "fullControl1"))[0];
            Assert.Equal("Closing", restored.ObjectName);
            Assert.Equal(300, restored.ZoomPercent);
            Assert.Equal(new Point(-100, -50), restored.pictureBrowserControl1.AutoScrollPosition);
            Assert.False(restored.IsShowTitles);
            Assert.NotNull(Marker(restored, "Renamed"));
            Assert.Equal(new Size(700, 560), next.Size);
            next.Dispose();
            File.Delete(Options.OptionsFilePath());
        }

        [Fact]
        public void AboutShowsAboutTxt()
        {
            AboutForm about = new AboutForm();
            about.Show();
            // The text box must show About.txt from the test executable's folder word for word.
            Assert.Equal(File.ReadAllText(Path.Combine(Application.StartupPath, "About.txt")), Get<TextBox>(about, "txtAbout").Text);
            about.Dispose();
        }

        [Fact]
        public void GateMarkerOpensItsMapInOwnTabAndCloseKeepsOneTab()
        {
            // GateB is written with an empty gate, and OpenFull then writes GateA with Beta's gate
            // set to GateB, so only GateA is listed in the options.
            WriteMap("GateB");
            FullControl full = OpenFull("GateA", "GateB");
            MapControl map = MapControls(full)[0];
            // The click selects Beta, and the double-click opens its gate map. The second
            // double-click must not open a third tab, which the count of 2 checks.
            ClickMarker(map, Marker(map, "Beta"));
            Call(map.pictureBrowserControl1, "OnDoubleClick", System.EventArgs.Empty);
            Call(map.pictureBrowserControl1, "OnDoubleClick", System.EventArgs.Empty);

            TabControl tabs = Get<TabControl>(full, "tabControl1");
            Assert.Equal(2, MapControls(full).Count);
            Assert.Equal("GateB", tabs.SelectedTab.Tag);
            Assert.All(MapControls(full)[1].Objects, m => Assert.True(m.MarkerVisible));

            // Closing twice leaves one tab, so the last tab is never closed, and the active map
            // falls back to GateA.
            ToolStripMenuItem close = Get<ToolStripMenuItem>(full, "закрытьToolStripMenuItem");
            close.PerformClick();
            close.PerformClick();
            Assert.Single(MapControls(full));
            Assert.Equal("GateA", full.GetMapOptions().appOptions.ActiveMap);
            full.FindForm().Dispose();
        }
    }
}

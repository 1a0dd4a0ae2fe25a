/*
 * Helpers that set up and reach into the program for the tests. WriteMap puts a map's XML and JPEG
 * where the program reads them. DefaultOptionsFor builds default options listing only that map.
 * OpenFull assigns those options to the static FullControl.Options, shows a FullControl in a host
 * form and then calls LoadMaps. Get and Call reach private fields and methods by reflection,
 * walking up the base types.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using OblivionMap;
using Xunit;

// The controls share static state (FullControl.Options, Application.OpenForms) and one display.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OblivionMap.Tests
{
    /// <summary>
    /// Opens maps the way the program does: FullControl.LoadMaps on a shown form, with the
    /// program's default options pointed at a map of the test's own.
    /// </summary>
    static class TestHost
    {
        /// <summary>
        /// string.Format fills {0} in Beta's mapgate with the gate name, so only Beta can link to
        /// another map. The three markers differ in type, position and activestate (2, 1, 0). The
        /// XML holds no other braces, so the format call cannot fail on it.
        /// </summary>
        public const string MarkersXml =
            "<markers>" +
            "<marker type='Village' x='0.1' y='0.1'><name>Alpha</name><description>d1</description><mapgate></mapgate><activestate>2</activestate><photolinks></photolinks></marker>" +
            "<marker type='Cave' x='0.3' y='0.2'><name>Beta</name><description></description><mapgate>{0}</mapgate><activestate>1</activestate><photolinks></photolinks></marker>" +
            "<marker type='Fort' x='0.5' y='0.4'><name>Gamma</name><description></description><mapgate></mapgate><activestate>0</activestate><photolinks></photolinks></marker>" +
            "</markers>";

        /// <summary>Writes Data/NAME.xml and a 600x400 Data/NAME.jpg.</summary>
        public static void WriteMap(string name, string gate = "")
        {
            Directory.CreateDirectory(MarkersReaders.ObjectsReader.DataFolder());
            File.WriteAllText(MarkersReaders.ObjectsReader.DataPath(name), string.Format(MarkersXml, gate));
            using (Bitmap bmp = new Bitmap(600, 400))
            {
                using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.DarkOliveGreen);
                bmp.Save(MarkersReaders.ObjectsReader.ImagePath(name), ImageFormat.Jpeg);
            }
        }

        public static Options DefaultOptionsFor(string name)
        {
            // Loading with no settings file yields the defaults. The code then assumes the default
            // Maps list has at least one entry, because it renames Maps[0].
            File.Delete(Options.OptionsFilePath());
            Options options = new Options();
            options.Load();
            options.appOptions.ActiveMap = name;
            options.appOptions.Maps = new string[] { name };
            options.Maps[0].MapName = name;
            return options;
        }

        public static Form Show(Control control)
        {
            // A fixed 900x600 client area gives the docked control room to lay out. DoEvents runs
            // the show messages so its handles exist before the caller uses it.
            Form form = new Form();
            form.ClientSize = new Size(900, 600);
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static FullControl OpenFull(string name, string gate = "")
        {
            WriteMap(name, gate);
            // The options are assigned before the control is built, and LoadMaps runs only after
            // the control is shown, in the same order the program uses.
            FullControl.Options = DefaultOptionsFor(name);
            FullControl full = new FullControl();
            Show(full);
            full.LoadMaps();
            return full;
        }

        public static MapControl Open(string name, string gate = "")
        {
            return MapControls(OpenFull(name, gate))[0];
        }

        public static List<MapControl> MapControls(FullControl full)
        {
            // The private list m_pMapControls holds one entry per open tab, in the order they were
            // opened.
            return Get<List<MapControl>>(full, "m_pMapControls");
        }

        public static MarkerControl Marker(MapControl map, string caption)
        {
            // Returns null when no marker has that caption, and the first match when several do.
            return map.Objects.Find(m => m.Caption == caption);
        }

        public static T Get<T>(object target, string field)
        {
            // GetField does not return private fields declared on a base class, so each type in
            // the chain is asked in turn. A cast to the wrong T throws InvalidCastException.
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(target);
            }
            throw new MissingFieldException(field);
        }

        public static object Call(object target, string method, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                // GetMethod throws AmbiguousMatchException when the name has overloads on that
                // type. An exception thrown by the invoked method arrives wrapped in
                // TargetInvocationException.
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (m != null) return m.Invoke(target, args);
            }
            throw new MissingMethodException(method);
        }

        /// <summary>A left click on the map view at the marker's last drawn place.</summary>
        public static void ClickMarker(MapControl map, MarkerControl marker, MouseButtons button = MouseButtons.Left)
        {
            // The +3 offset puts the point inside the drawn marker rather than on its corner.
            // Mouse down is sent before click, in the order a real click produces.
            MouseEventArgs e = new MouseEventArgs(button, 1, marker.MarkerLocation.X + 3, marker.MarkerLocation.Y + 3, 0);
            Call(map.pictureBrowserControl1, "OnMouseDown", e);
            Call(map.pictureBrowserControl1, "OnMouseClick", e);
        }

        /// <summary>
        /// Runs answer on the next modal dialog that opens, from inside its message loop.
        /// </summary>
        public static Timer OnNextDialog(Action<Form> answer, Form except = null)
        {
            // A WinForms Timer ticks through the message loop, and a modal dialog's own loop pumps
            // it too, so the tick runs while ShowDialog blocks. It polls every 100 ms.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Modal && f != except)
                    {
                        // Stopping before answering means the answer runs on only one dialog. The
                        // returned timer lets a caller stop it when no dialog ever appears.
                        timer.Stop();
                        answer(f);
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }
    }
}

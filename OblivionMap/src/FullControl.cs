/*
 * Hosts one tab page per map, keeping m_pMapControls in the same order as the tab pages so a list
 * position doubles as a tab index. AddNewMapControl either selects an existing page or builds one
 * through CreateNewMapControl, and ShowMap, the tab selection handler and each map's EventShowMap
 * all route through it. LoadMaps rebuilds the pages from the static Options, and GetMapOptions
 * collects them back; the marker icon list is filled once at construction and shared with every
 * MapControl.
 */
using System;
using System.Collections.Generic;
using System.IO;

using System.Drawing;
using System.Windows.Forms;

namespace OblivionMap
{
    public partial class FullControl : UserControl
    {
        /// <summary>
        /// Wrapped in commas so LoadIcons matches whole entries: ".png" is looked up as ",.png,"
        /// and a partial ".jp" finds nothing.
        /// </summary>
        public const string ICON_TYPES = ",.ico,.bmp,.gif,.jpg,.jpeg,.gif,.png,";

        /// <summary>
        /// Marker fields as name, x, y, type and desc pairs joined by '&amp;', for example
        /// name=Gate&amp;x=10&amp;y=20&amp;type=2&amp;desc=&amp;.
        /// </summary>
        public const string MOSaveFormat = "name={0}&x={1}&y={2}&type={3}&desc={4}&";

        public static Form OwnerForm = null;
        
        MapControl m_CurrentMapControl = null;

        public static Bitmap m_DefaultImage;

        /// <summary>
        /// Null until the first AddNewMapControl call creates it.
        /// </summary>
        List<MapControl> m_pMapControls;

        public static Options Options;

        public FullControl()
        {
            InitializeComponent();

            // Inside a process whose path ends in devenv.exe the icon list is left empty.
            if (!Application.ExecutablePath.EndsWith(@"\devenv.exe"))
            {
                LoadIcons();
            }

        }

        /// <summary>
        /// Matches names ignoring case, so "Map" and "MAP" share one page; FocusPage decides
        /// whether the selection moves to it.
        /// </summary>
        private MapControl AddNewMapControl(string ObjectName, bool FocusPage)
        {
            if (m_pMapControls == null)
            {
                m_pMapControls = new List<MapControl>();
            }

            bool IsPageExists = false;
            MapControl mapControl = null;

            int pageIndex = -1;

            foreach (MapControl mc in m_pMapControls)
            {
                pageIndex++;

                if (!IsPageExists)
                {
                    if (mc.ObjectName.ToLower() == ObjectName.ToLower())
                    {
                        IsPageExists = true;
                        mapControl = mc;
                        if (FocusPage)
                        {
                            tabControl1.SelectedIndex = pageIndex;
                        }
                        mc.Visible = true;

                        break;
                    }
                }
            }

            if (!IsPageExists)
            {
                mapControl = CreateNewMapControl(ObjectName);
                
                // Listed before the selection moves, so the SelectedIndexChanged handler that this
                // change fires finds this control instead of building a second page.
                m_pMapControls.Add(mapControl);
                if (FocusPage)
                {
                    tabControl1.SelectedIndex = tabControl1.TabPages.Count - 1;
                }
            }

            m_CurrentMapControl = mapControl;
            
            return mapControl;
        }

        /// <summary>
        /// Tags the new page with its name, which the selection and close handlers read back.
        /// </summary>
        private MapControl CreateNewMapControl(string ObjectName)
        {
            MapControl mapControl = new MapControl(ObjectName, imglstIcons);

            tabControl1.TabPages.Add(ObjectName);
            tabControl1.SelectedTab = tabControl1.TabPages[0];

            tabControl1.TabPages[tabControl1.TabPages.Count - 1].Tag = ObjectName;

            mapControl.Parent = tabControl1.TabPages[tabControl1.TabPages.Count - 1];
            mapControl.Dock = DockStyle.Fill;

            mapControl.EventShowMap += ShowMap;

            return mapControl;
        }

        /// <summary>
        /// The sender is the object name as a string, not a control.
        /// </summary>
        private void ShowMap(object sender, EventArgs e)
        {
            AddNewMapControl((string)sender, true);
        }

        public static Bitmap DefaultImage()
        {
            if (m_DefaultImage == null)
            {
                m_DefaultImage = new Bitmap(20, 20);
            }

            return m_DefaultImage;
        }

        /// <summary>
        /// Names are joined with '#' and split back, so maps "A" and "B" give "A#B#" and then {"A",
        /// "B"}; at least one map must have been added first.
        /// </summary>
        public Options GetMapOptions()
        {
            Options options = new Options();
            options.appOptions = new Options.AppOptions();

            options.appOptions.ActiveMap = this.m_CurrentMapControl.ObjectName;

            string mapName = "";
            options.Maps = new List<Options.MapOptions>();

            foreach (MapControl mc in m_pMapControls)
            {
                mapName += mc.ObjectName + "#";
                options.Maps.Add(mc.MapOptions);
            }

            options.appOptions.Maps = mapName.Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);
            
            return options;
        }

        /// <summary>
        /// Adds one image per MarkerIconType in ascending value order, so an icon's position equals
        /// its enum value; the last file with a listed extension wins, and a missing folder or file
        /// gives the blank default.
        /// </summary>
        private void LoadIcons()
        {
            string IconsPath = Path.Combine(Application.StartupPath, "Icons");
            bool Exists = Directory.Exists(IconsPath);

            foreach(MarkerIconType type in Enum.GetValues(typeof(MarkerIconType)))
            {
                Image img;

                if (!Exists)
                {
                    img = DefaultImage();
                }
                else
                {
                    string[] exFiles = Directory.GetFiles(IconsPath, MarkerControl.GetMarkerIconTypeName(type) + ".*");

                    string curFile = "";

                    foreach (string s in exFiles)
                    {
                        string curExt = "," + Path.GetExtension(s).ToLower() + ",";

                        if (ICON_TYPES.IndexOf(curExt) != -1)
                        {
                            curFile = s;
                        }
                    }

                    if (curFile == "")
                    {
                        img = DefaultImage();
                    }
                    else
                    {
                        img = Image.FromFile(curFile);
                    }

                }

                imglstIcons.Images.Add(img);
            }

        }

        /// <summary>
        /// Pages are built without focus and take the saved options whose name matches ignoring
        /// case; ActiveMap is focused last and gets a fresh page if it was not listed.
        /// </summary>
        public void LoadMaps()
        {
            if (Options != null)
            {
                foreach (string s in Options.appOptions.Maps)
                {
                    MapControl mc = AddNewMapControl(s, false);

                    foreach (Options.MapOptions mapOptions in Options.Maps)
                    {
                        if (mapOptions.MapName.ToLower() == s.ToLower())
                        {
                            mc.MapOptions = mapOptions;
                        }
                    }
                }

               AddNewMapControl(Options.appOptions.ActiveMap, true);
            }
        }

        public void SaveObjects()
        {
            if (m_pMapControls != null)
            {
                foreach (MapControl mc in m_pMapControls)
                {
                    mc.SaveObjects();
                }
            }
        }

        #region MenuPageEvents

        private void xToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A page is selected while CreateNewMapControl adds it, before its tag is set; it is
            // made current once it is built.
            if (tabControl1.SelectedTab.Tag == null) return;
            ShowMap((string)tabControl1.SelectedTab.Tag, EventArgs.Empty);
        }

        /// <summary>
        /// A last remaining page cannot be closed here; the map is saved and its list entry and tab
        /// are removed together to keep both orders aligned, breaking before the enumeration would
        /// continue over the changed list.
        /// </summary>
        private void закрытьToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tabControl1.TabPages.Count < 2)
            {
                return; // в любом случае нужна хотябы одна страница
            }

            foreach (MapControl mc in m_pMapControls)
            {
                if (mc.ObjectName == tabControl1.TabPages[tabControl1.SelectedIndex].Tag.ToString())
                {
                    mc.SaveObjects();
                    m_pMapControls.Remove(mc);
                    break;
                }
            }

            tabControl1.TabPages.RemoveAt(tabControl1.SelectedIndex);
        }

        #endregion


       
    }
}

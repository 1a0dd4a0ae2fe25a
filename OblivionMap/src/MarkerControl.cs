/*
 * Represents one map marker: its type, caption, description, photo links, visited state and
 * position as fractions of the map image. After ToMapControl attaches it to the map's picture
 * browser, the control itself stays hidden, and the map paints it by calling DrawObjectControl
 * with a Graphics; that call recomputes MarkerLocation and draws the icon, a state-coloured border
 * and the caption. IsPointInThis hit-tests against the last computed MarkerLocation, so it only
 * gives meaningful results after a draw. Selection draws a yellow frame into a working copy of the
 * icon, and UnSelectThis rebuilds that copy from the kept original. Static helpers map
 * MarkerIconType to English names and Russian labels, and map lowercase strings back to types.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace OblivionMap
{
    public partial class MarkerControl : Control
    {
        /// <summary>
        /// Raised from the control's DoubleClick with this marker as sender; each of these handlers
        /// is only invoked when it is non-null.
        /// </summary>
        public EventHandler EventDoubleClick;
        public EventHandler ObjectDelete;
        public EventHandler ObjectLocationChanged;
        public EventHandler ObjectTypeChanged;
        /// <summary>
        /// Kept untouched so the working icon can be rebuilt after SelectThis has drawn a frame on
        /// it.
        /// </summary>
        private Image m_OriginalIcon;
        /// <summary>
        /// Working copy that is drawn to the map and that SelectThis draws onto.
        /// </summary>
        private Image m_Icon;
        private bool m_bMarkerVisible;
        private Font m_CaptionFont;
        private MarkerIconType m_ObjectType;
        /// <summary>
        /// Set by ToMapControl; UnSelectThis dereferences it, so it must not be called before
        /// attachment.
        /// </summary>
        private MapControl ParentMapControl;
        private MarkerActiveType m_ActiveType = MarkerActiveType.Unvisited;
        private List<string> m_pPhotoLinks = new List<string>();
        public string Caption = "";
        public string Description = "";
        public string MapGate;
        /// <summary>
        /// Fraction of the map image size, not pixels: an XPercent of 0.5 on a 2000-pixel-wide
        /// image places the marker at x = 1000 before scrolling and zoom are applied.
        /// </summary>
        public double XPercent;
        public double YPercent;
        public bool ShowCaption;
        /// <summary>
        /// Recomputed on every DrawObjectControl call in visible-area coordinates; IsPointInThis
        /// and DrawCaption read the value left by the last draw.
        /// </summary>
        public Point MarkerLocation;
        private ToolStripMenuItem toolStripMenuItem2;
        public ToolTip toolTip1;
        public ContextMenuStrip contextMenuStrip1;
        private System.ComponentModel.IContainer components = null;

        public MarkerControl()
        {
            this.ShowCaption = true;
            // Markers start hidden from the search list; SearchMarkerControl only lists markers
            // whose MarkerVisible is true.
            this.MarkerVisible = false;
            InitializeComponent();
            // Hooked after InitializeComponent, because that method is what creates the menu item.
            toolStripMenuItem2.Click += new EventHandler(toolStripMenuItem2_Click);
            this.m_CaptionFont = new Font("Arial", 8f, FontStyle.Bold);
        }

        public bool MarkerVisible
        {
            get
            {
                return this.m_bMarkerVisible;
            }
            set
            {
                this.m_bMarkerVisible = value;
            }
        }
        public Image Icon
        {
            get
            {
                return this.m_Icon;
            }
            // The assigned image is kept as the original and a clone becomes the working icon, so
            // frames drawn by SelectThis never reach the caller's image; a null value throws at
            // Clone.
            set
            {
                this.m_OriginalIcon = value;
                this.m_Icon = (Image)this.m_OriginalIcon.Clone();
            }
        }
        public MarkerIconType ObjectType
        {
            get
            {
                return this.m_ObjectType;
            }
            set
            {
                // Only a real change stores the value and raises ObjectTypeChanged; assigning the
                // current type does nothing.
                if (this.m_ObjectType != value)
                {
                    this.m_ObjectType = value;
                    if (this.ObjectTypeChanged != null)
                    {
                        this.ObjectTypeChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public MarkerActiveType ActiveType 
        {
            get 
            {
                return this.m_ActiveType;
            }
            set
            {
                this.m_ActiveType = value;
            }
        }

        public List<string> PhotoLinks
        {
            get
            {
                return this.m_pPhotoLinks;
            }
            set
            {
               this.m_pPhotoLinks = value;
            }
        }

        /// <summary>
        /// Appends to the existing list rather than replacing it, splitting on '#' and dropping
        /// empty pieces, so "a##b#" adds "a" and "b".
        /// </summary>
        public void SetPhotoLinks(string photoLinks)
        {
            this.m_pPhotoLinks.AddRange(photoLinks.Split(
                new string[] { "#"}, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Writes every link followed by '#', for example ["a","b"] becomes "a#b#", which
        /// SetPhotoLinks reads back as the same two links; an empty list gives an empty string.
        /// </summary>
        public string GetPhotoLinks()
        {
            StringBuilder strB = new StringBuilder();
            foreach (string link in this.m_pPhotoLinks)
            {
                strB.Append(link+"#");
            }
            return strB.ToString();
        }

        public override string ToString()
        {
            // Uses the English description, so a type outside the listed cases makes ToString
            // throw.
            return GetMarkerIconTypeDescription(this.ObjectType);
        }
        public void ToMapControl(MapControl ParentControl, Image MarkerIcon)
        {
            this.ParentMapControl = ParentControl;
            // The control is never shown itself; its look comes only from DrawObjectControl
            // painting on the map's Graphics.
            this.Visible = false;
            this.Parent = this.ParentMapControl.pictureBrowserControl1;
            // The tooltip is built from Caption, type and Description as they are at this moment;
            // later edits are picked up by the MouseMove handler and by ShowToolTip.
            this.toolTip1.SetToolTip(this, this.GetToolTip());
            this.Icon = MarkerIcon;
            // Nirnroot markers shrink from the default 18x18 to 6x6, and that smaller Size is used
            // for drawing and hit-testing.
            if (ObjectType == MarkerIconType.Nirnroot) this.Size = new Size(6, 6);
            this.CreateCaption();
        }

        private void CreateCaption()
        {
        }

        /// <summary>
        /// Draws the caption to the right of the icon, level with its top, in the colour configured
        /// for the marker's visited state.
        /// </summary>
        private void DrawCaption(Graphics gr)
        {
            if (!this.ShowCaption) return;
            
            // One extra wide character is measured beyond the caption so the layout rectangle has
            // slack and DrawString does not wrap or clip the last letter.
            Size strSize = gr.MeasureString(this.Caption+'Ж', this.m_CaptionFont).ToSize();
            Rectangle rect = new Rectangle(new Point(MarkerLocation.X + this.Size.Width, MarkerLocation.Y), strSize);            
            
            // Unvisited is the fallback colour; only Visited and Active choose a different one.
            Color regColor = FullControl.Options.markerOptions.activeTypeColors.Unvisited;
            switch (this.ActiveType)
            {
                case MarkerActiveType.Visited:
                    regColor = FullControl.Options.markerOptions.activeTypeColors.Visited;
                    break;
                case MarkerActiveType.Active:
                    regColor = FullControl.Options.markerOptions.activeTypeColors.Active;
                    break;
            }
            using (SolidBrush captionBrush = new SolidBrush(regColor))
                gr.DrawString(this.Caption,
                              this.m_CaptionFont,
                              captionBrush, 
                              rect);
        }
        /// <summary>
        /// Converts the fractional position to image pixels, then subtracts the zoom-scaled
        /// visible-area origin. For example, XPercent 0.5 on a 2000-pixel-wide image gives 1000;
        /// with VisibleArea.X of 200 at 150% zoom the origin becomes 300, so the icon is drawn at x
        /// = 700. The border and the caption are then drawn relative to that point.
        /// </summary>
        public void DrawObjectControl(Graphics gr, Size ParentImageSize, Rectangle VisibleArea,int ZoomPercent)
        {
            this.MarkerLocation = new Point((int)(this.XPercent * ParentImageSize.Width), (int)(this.YPercent * ParentImageSize.Height));

            // Integer arithmetic truncates, so at 150% a VisibleArea.X of 3 becomes 4, not 4.5.
            VisibleArea = new Rectangle(
                VisibleArea.X * ZoomPercent / 100,
                VisibleArea.Y * ZoomPercent / 100,
                VisibleArea.Width * ZoomPercent / 100,
                VisibleArea.Height * ZoomPercent / 100);
            MarkerLocation = new Point(
                MarkerLocation.X-VisibleArea.X,
                MarkerLocation.Y-VisibleArea.Y);
            Rectangle rect = new Rectangle(MarkerLocation, this.Size);
            gr.DrawImage(this.Icon, rect);
            // For Unvisited the colour is Color.Empty, whose alpha is zero, so no border shows.
            using (SolidBrush borderBrush = new SolidBrush(GetColorByActiveType(this.ActiveType)))
            using (Pen borderPen = new Pen(borderBrush, 2))
                gr.DrawRectangle(borderPen, rect);
            DrawCaption(gr);
        }
        /// <summary>
        /// Multi-line text of name, Russian type label and description; an unlisted type throws
        /// from the label lookup.
        /// </summary>
        public string GetToolTip()
        {
            return string.Format("Имя: {0} " + Environment.NewLine +
                "Тип: {1} " + Environment.NewLine +
                "Текст: {2} ", Caption, GetMarkerIconTypeRusDescription(this.ObjectType), Description);
        }
        /// <summary>
        /// Treats the point as the top-left of a box the size of this marker and reports whether
        /// that box overlaps the rectangle, touching edges included.
        /// </summary>
        private bool IsPointInRectangle(Point point, Rectangle rectangle)
        {
            if (rectangle.Left > point.X + this.Size.Width) return false;
            if (rectangle.Top > point.Y + this.Size.Height) return false;
            if (rectangle.Bottom < point.Y) return false;
            if (rectangle.Right < point.X) return false;
            return true;
        }
        /// <summary>
        /// Inclusive bounds test against MarkerLocation and Size: on an 18x18 marker at (100,50),
        /// the point (118,68) is inside and (119,68) is not.
        /// </summary>
        public bool IsPointInThis(Point pt)
        {
            // Also moves the control to the last drawn position as a side effect of the test.
            this.Location = this.MarkerLocation;
            if (pt.X < this.MarkerLocation.X)
            {
                return false;
            }
            else if (pt.Y < this.MarkerLocation.Y)
            {
                return false;
            }
            else if (pt.X > this.MarkerLocation.X + this.Size.Width)
            {
                return false;
            }
            else if (pt.Y > this.MarkerLocation.Y + this.Size.Height)
            {
                return false;
            }
            else
                return true;
        }
        /// <summary>
        /// Draws a 2-pixel yellow frame into the working icon only; it stays until UnSelectThis
        /// replaces the icon from the original, and SelectThis requires Icon to have been set.
        /// </summary>
        public void SelectThis()
        {
            Rectangle rect = new Rectangle(new Point(0, 0), this.m_Icon.Size);
            using (Graphics gr = Graphics.FromImage(this.m_Icon))
            using (SolidBrush frameBrush = new SolidBrush(Color.Yellow))
            using (Pen framePen = new Pen(frameBrush, 2))
                gr.DrawRectangle(framePen, rect);
        }
        public void ShowToolTip(IWin32Window window, Point point)
        {
            // The tooltip text is refreshed before showing, so it reflects the current Caption and
            // Description.
            this.toolTip1.SetToolTip(this, this.GetToolTip());
            this.toolTip1.Show(this.GetToolTip(), window, point);
        }        
        public void UnSelectThis()
        {
            // Restores the icon from the original, releasing the framed copy, then redraws the
            // whole map. Needs ToMapControl to have run first.
            this.m_Icon.Dispose();
            this.m_Icon = (Image)this.m_OriginalIcon.Clone();
            this.ParentMapControl.ReDrawMap();
        }
        /// <summary>
        /// Maps the visited state to the border colour from the shared options; Unvisited and any
        /// unlisted value give Color.Empty.
        /// </summary>
        public Color GetColorByActiveType(MarkerActiveType markerActiveType)
        {
            switch (markerActiveType)
            {
                case MarkerActiveType.Active:
                    return FullControl.Options.markerOptions.activeTypeColors.Active;
                case MarkerActiveType.Unvisited:
                    return Color.Empty;
                case MarkerActiveType.Visited:
                    return FullControl.Options.markerOptions.activeTypeColors.Visited;
                default:
                    return Color.Empty;
            }
        }

        /// <summary>
        /// English display name for each listed type; any other enum value throws.
        /// </summary>
        public static string GetMarkerIconTypeDescription(MarkerIconType ObjType)
        {

            switch (ObjType)
            {
                case MarkerIconType.Bandit:
                    return "Bandit";
                case MarkerIconType.Cave:
                    return "Cave";
                case MarkerIconType.CityGate:
                    return "City Gate";
                case MarkerIconType.DoomStone:
                    return "Doom Stone";
                case MarkerIconType.Door:
                    return "Door";
                case MarkerIconType.Fort:
                    return "Fort";
                case MarkerIconType.Nirnroot:
                    return "Nirnroot";
                case MarkerIconType.Obelisk:
                    return "Obelisk";
                case MarkerIconType.OblivionGate:
                    return "Oblivion Gate";
                case MarkerIconType.POI:
                    return "POI (Object marker)";
                case MarkerIconType.Unknown:
                    return "Unknown";
                case MarkerIconType.UserMark:
                    return "User Mark";
                case MarkerIconType.Ruins:
                    return "Ruins";
                case MarkerIconType.RuneStone:
                    return "Rune Stone";
                case MarkerIconType.Shrine:
                    return "Shrine";
                case MarkerIconType.Tavern:
                    return "Tavern";
                case MarkerIconType.Village:
                    return "Village";
                case MarkerIconType.WayShrine:
                    return "Way Shrine";
                case MarkerIconType.Well:
                    return "Ayleid Well";
                default:
                    throw new Exception("Указаный тип не найден!");
            }
        }
        /// <summary>
        /// Returns names that lowercase to the keys GetObjectType accepts, so
        /// GetObjectType(GetMarkerIconTypeName(t)) gives back t, since Unknown falls to the default
        /// there.
        /// </summary>
        public static string GetMarkerIconTypeName(MarkerIconType ObjType)
        {

            switch (ObjType)
            {
                case MarkerIconType.Bandit:
                    return "Bandit";
                case MarkerIconType.Cave:
                    return "Cave";
                case MarkerIconType.CityGate:
                    return "CityGate";
                case MarkerIconType.DoomStone:
                    return "DoomStone";
                case MarkerIconType.Door:
                    return "Door";
                case MarkerIconType.Fort:
                    return "Fort";
                case MarkerIconType.Nirnroot:
                    return "Nirnroot";
                case MarkerIconType.Obelisk:
                    return "Obelisk";
                case MarkerIconType.OblivionGate:
                    return "OblivionGate";
                case MarkerIconType.POI:
                    return "POI";
                case MarkerIconType.Unknown:
                    return "Unknown";
                case MarkerIconType.UserMark:
                    return "UserMark";
                case MarkerIconType.Ruins:
                    return "Ruins";
                case MarkerIconType.RuneStone:
                    return "RuneStone";
                case MarkerIconType.Shrine:
                    return "Shrine";
                case MarkerIconType.Tavern:
                    return "Tavern";
                case MarkerIconType.Village:
                    return "Village";
                case MarkerIconType.WayShrine:
                    return "WayShrine";
                case MarkerIconType.Well:
                    return "Well";
                default:
                    throw new Exception("Указаный тип не найден!");
            }
        }
        /// <summary>
        /// Russian label used in tooltips and in the search tree, where type nodes are sorted by
        /// this text; any other enum value throws.
        /// </summary>
        public static string GetMarkerIconTypeRusDescription(MarkerIconType ObjType)
        {
            switch (ObjType)
            {
                case MarkerIconType.Bandit:
                    return "Лагерь";
                case MarkerIconType.Cave:
                    return "Пещера";
                case MarkerIconType.CityGate:
                    return "Городские ворота";
                case MarkerIconType.DoomStone:
                    return "Камни судьбы";
                case MarkerIconType.Door:
                    return "Дверь";
                case MarkerIconType.Fort:
                    return "Руины форта";
                case MarkerIconType.Nirnroot:
                    return "Корни Нирна";
                case MarkerIconType.Obelisk:
                    return "Обелиск Порядка";
                case MarkerIconType.OblivionGate:
                    return "Врата Обливиона";
                case MarkerIconType.POI:
                    return "Ориентир";
                case MarkerIconType.Unknown:
                    return "Неизвестный";
                case MarkerIconType.UserMark:
                    return "Польз. отметка";
                case MarkerIconType.Ruins:
                    return "Айлейдские руины";
                case MarkerIconType.RuneStone:
                    return "Рунные камни";
                case MarkerIconType.Shrine:
                    return "Дэйдрическое святилище";
                case MarkerIconType.Tavern:
                    return "Таверна/конюшня";
                case MarkerIconType.Village:
                    return "Поселение";
                case MarkerIconType.WayShrine:
                    return "Дорожные святилища Девяти";
                case MarkerIconType.Well:
                    return "Айлейдские источники";
                default:
                    throw new Exception("Указаный тип не найден!");
            }
        }
        /// <summary>
        /// Case-insensitive: "CityGate" and "citygate" both give CityGate. Any unrecognised string
        /// gives Unknown instead of throwing, but a null argument throws at ToLower.
        /// </summary>
        public static MarkerIconType GetObjectType(string ObjectTypeString)
        {
            ObjectTypeString = ObjectTypeString.ToLower();
            switch (ObjectTypeString)
            {
                case "village":
                    return MarkerIconType.Village;
                case "bandit":
                    return MarkerIconType.Bandit;
                case "cave":
                    return MarkerIconType.Cave;
                case "citygate":
                    return MarkerIconType.CityGate;
                case "fort":
                    return MarkerIconType.Fort;
                case "obliviongate":
                    return MarkerIconType.OblivionGate;
                case "poi":
                    return MarkerIconType.POI;
                case "ruins":
                    return MarkerIconType.Ruins;
                case "shrine":
                    return MarkerIconType.Shrine;
                case "tavern":
                    return MarkerIconType.Tavern;
                case "nirnroot":
                    return MarkerIconType.Nirnroot;
                case "doomstone":
                    return MarkerIconType.DoomStone;
                case "wayshrine":
                    return MarkerIconType.WayShrine;
                case "runestone":
                    return MarkerIconType.RuneStone;
                case "well":
                    return MarkerIconType.Well;
                case "obelisk":
                    return MarkerIconType.Obelisk;
                case "usermark":
                    return MarkerIconType.UserMark;
                case "door":
                    return MarkerIconType.Door;
                default:
                    return MarkerIconType.Unknown;
            }
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Удалить метку?",
                "Подтвердите действие", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // ObjectDelete is raised before disposal, so handlers can still read the marker's
                // fields and remove it from their collections.
                if (this.ObjectDelete != null)
                {
                    this.ObjectDelete(this, EventArgs.Empty);
                }
                base.Dispose();
            }
        }

        private void MarkerControl_DoubleClick(object sender, EventArgs e)
        {
            if (this.EventDoubleClick != null)
            {
                this.EventDoubleClick(this, e);
            }
        }

        private void MarkerControl_MouseMove(object sender, MouseEventArgs e)
        {
            // Rebuilt on each mouse move so the hover text follows edits to Caption, Description
            // or type.
            this.toolTip1.SetToolTip(this, this.GetToolTip());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: an 18x18 default size and a context menu with a single delete item,
        /// whose Click handler the constructor attaches.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new ToolTip(this.components);
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.toolStripMenuItem2 = new ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripMenuItem2});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(130, 26);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(129, 22);
            this.toolStripMenuItem2.Text = "Удалить";
            // 
            // MarkerControl
            // 
            this.AllowDrop = true;
            this.BackColor = Color.WhiteSmoke;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Size = new Size(18, 18);
            this.DoubleClick += new EventHandler(this.MarkerControl_DoubleClick);
            this.MouseMove += new MouseEventHandler(this.MarkerControl_MouseMove);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace OblivionMap
{
    /// <summary>
    /// Mini-map: the whole map scaled to the control, with a frame around the part of the big map
    /// in view. A click asks the big map to centre on the clicked point.
    /// </summary>
    public class LittleMapControl : UserControl
    {
        /// <summary>
        /// Raised on a click with sender = new object[] { this control's Size, the clicked Point }.
        /// </summary>
        public EventHandler DoBigMapAutoScrollTo;
        private Image m_Bigmap;
        private Rectangle m_ViewRect = Rectangle.Empty;
        private System.ComponentModel.IContainer components = null;

        public LittleMapControl()
        {
            InitializeComponent();
        }

        public Image Bigmap
        {
            set
            {
                m_Bigmap = value;
                Invalidate();
            }
        }

        /// <summary>
        /// autoScrollPosition is read as negative offsets into the zoomed image; the frame is the
        /// view scaled from the zoomed image to this control.
        /// </summary>
        public void DrawRectangle(Size viewSize, Size zoomedImageSize, Point autoScrollPosition)
        {
            if (zoomedImageSize.Width == 0 || zoomedImageSize.Height == 0) return;
            m_ViewRect = new Rectangle(
                -autoScrollPosition.X * Width / zoomedImageSize.Width,
                -autoScrollPosition.Y * Height / zoomedImageSize.Height,
                viewSize.Width * Width / zoomedImageSize.Width,
                viewSize.Height * Height / zoomedImageSize.Height);
            Invalidate();
        }

        private void LittleMapControl_Paint(object sender, PaintEventArgs e)
        {
            if (m_Bigmap == null) return;
            e.Graphics.DrawImage(m_Bigmap, new Rectangle(0, 0, Width, Height));
            e.Graphics.DrawRectangle(Pens.Red, m_ViewRect);
        }

        private void LittleMapControl_MouseClick(object sender, MouseEventArgs e)
        {
            if (DoBigMapAutoScrollTo != null)
            {
                DoBigMapAutoScrollTo(new object[] { this.Size, e.Location }, EventArgs.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LittleMapControl
            // 
            this.Cursor = Cursors.Hand;
            this.DoubleBuffered = true;
            this.Name = "LittleMapControl";
            this.ResizeRedraw = true;
            this.Size = new Size(193, 146);
            this.Paint += new PaintEventHandler(this.LittleMapControl_Paint);
            this.MouseClick += new MouseEventHandler(this.LittleMapControl_MouseClick);
            this.ResumeLayout(false);
        }
    }
}

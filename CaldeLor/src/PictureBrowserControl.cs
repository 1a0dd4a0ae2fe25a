/*
 * A scrolling, zoomable image viewer that asks its client to draw each frame, plus a form that
 * hosts one. Setting OriginalImage keeps the image, clones a working copy and sizes the scroll
 * range to the zoomed image. Paint events and zoom changes raise VisibleImageChanged. A handler
 * can then read VisibleImage, which scales the visible source rectangle to the control's size, and
 * assign a bitmap back, which is drawn straight onto the control. Mouse drags scroll the view,
 * Ctrl with keypad plus or minus steps the zoom, and scrolling raises ScrollChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CaldeLor
{
 public class PictureBrowserControl : UserControl
 {
  /// <summary>
  /// Событие - клиент просит дать ему картинку. Координаты должны быть внутри [0,0,VisibleImageSize.Width,VisibleImageSize.Height].
  /// Клиент должна установить свойство VisibleImage
  /// </summary>
  public EventHandler VisibleImageChanged;
  /// <summary>
  /// Клиент обращается по этому событию, когда меняется zoom контрола
  /// </summary>
  public EventHandler ZoomPercentChanged;
  /// <summary>
  /// Событие - прокрутка контрола изменилась
  /// </summary>
  public EventHandler ScrollChanged;

  /// <summary>
  /// Zoom is kept within 10 to 300 percent and keyboard steps move it by 10.
  /// </summary>
  private byte MINIMUM_PERCENT = 10;
  private int MAXIMUM_PERCENT = 300;
  private int ZOOMPERCENT_STEP = 10;
  private Image m_pOriginalImage=null;
  private Image m_pWorkImage=null;
  private int m_iPercent = 100;
  private Graphics m_ImageGraphics;
  private Point m_pMouseDownPoint;
  private bool m_bIsMoving = false;
  private System.ComponentModel.IContainer components = null;

  public PictureBrowserControl()
  {
   InitializeComponent();
  }

  /// <summary>
  /// Изображение, отображаемое компонетом
  /// </summary>
  public Image OriginalImage {
   get { return m_pOriginalImage; }
   set {
    m_pOriginalImage=value;
    if (m_pOriginalImage==null) {
     m_pWorkImage=null;
    }
    else {
     // Only a non-null image resizes the scroll range. A null image clears the working copy and
     // leaves the range as it was.
     m_pWorkImage=(Image)m_pOriginalImage.Clone();
     SetScrollBarSize();
    }
   }
  }

  public string ImagePath {
   // Write-only. It loads the file and goes through the OriginalImage setter.
   set { OriginalImage=Image.FromFile(value); }
  }

  /// <summary>
  /// Прямоугольник на исходной картинке, являющийся видимой областю
  /// </summary>
  public Rectangle srcRect {
   get {
    // Converts the scroll offset and control size from zoomed pixels to source pixels with integer
    // division. At 200% with horizontal scroll 400 and width 545, X is 200 and the width is 272.
    return new Rectangle(HorizontalScroll.Value*100/ZoomPercent,VerticalScroll.Value*100/ZoomPercent,Width*100/ZoomPercent,Height*100/ZoomPercent);
   }
  }

  /// <summary>
  /// Прямоугольник целевой картинки
  /// </summary>
  private Rectangle destRect {
   get {
    // At least 1x1, because VisibleImage creates a Bitmap of this size and a zero dimension cannot
    // be used.
    return new Rectangle(0,0,Math.Max(Width,1),Math.Max(Height,1));
   }
  }

  /// <summary>
  /// Выбранный пользователем процент масштабирования
  /// </summary>
  public int ZoomPercent {
   get { return m_iPercent; }
   set {
    // Equality is checked before clamping. So Ctrl+plus at 300 sets 310, which is clamped back to
    // 300, and the method still rescales, repaints and raises ZoomPercentChanged.
    if (m_iPercent==value) return;
    m_iPercent=value;
    if (MINIMUM_PERCENT > m_iPercent) m_iPercent = MINIMUM_PERCENT;
    if (MAXIMUM_PERCENT < m_iPercent) m_iPercent = MAXIMUM_PERCENT;
    // The scroll range is updated before the client is asked for a frame, so srcRect is read
    // against the new range.
    SetScrollBarSize();
    PaintImage();
    if (ZoomPercentChanged != null) ZoomPercentChanged(null,EventArgs.Empty);
   }
  }

  /// <summary>
  /// Размер видимой части картинки
  /// </summary>
  public Size VisibleImageSize {
   get { return srcRect.Size; }
  }

  /// <summary>
  /// Размер видимой области
  /// </summary>
  public Size VisibleAreaSize {
   get { return destRect.Size; }
  }

  /// <summary>
  /// Видимая картинка;
  /// </summary>
  public Image VisibleImage {
   get {
    if (m_pOriginalImage==null) return null;
    // Each read allocates a new bitmap the size of the control, scaled from the visible source
    // rectangle, and replaces the work image. The reader owns the bitmap and releases it.
    m_pWorkImage = new Bitmap(destRect.Width,destRect.Height);
    using (Graphics g=Graphics.FromImage(m_pWorkImage))
     g.DrawImage(m_pOriginalImage,new Rectangle(0,0,destRect.Width,destRect.Height),srcRect,GraphicsUnit.Pixel);
    return m_pWorkImage;
   }
   set {
    // Assigning a bitmap draws it immediately. Null is only stored.
    m_pWorkImage=value;
    if (m_pWorkImage==null) return;
    RepaintCurrentImage();
   }
  }

  /// <summary>
  /// Размер текущего отображаемого изображения
  /// </summary>
  public Size CurrentImageSize {
   // Requires OriginalImage. For example, 1000x800 at 150% gives 1500x1200.
   get { return new Size(m_pOriginalImage.Width*ZoomPercent/100,m_pOriginalImage.Height*ZoomPercent/100); }
  }

  /// <summary>
  /// Размер оригинального изображения
  /// </summary>
  public Size OriginalImageSize {
   get { return m_pOriginalImage.Size; }
  }

  /// <summary>
  /// Устанавливает размеры полос прокрутки
  /// </summary>
  private void SetScrollBarSize() {
   if (m_pOriginalImage==null) return;
   AutoScrollMinSize=CurrentImageSize;
   // A refresh is forced only when the zoomed image is at least as large as the control in both
   // directions. At 545x454, a 1500x1200 image refreshes, but 500x1200 does not.
   if (AutoScrollMinSize.Width>=Width && AutoScrollMinSize.Height>=Height) this.Refresh();
  }

  public void PaintImage() {
   // Only raises the event; with no subscriber nothing is drawn.
   if (VisibleImageChanged != null) VisibleImageChanged(null,EventArgs.Empty);
  }

  public void RepaintCurrentImage() {
   // Draws outside the Paint cycle with a temporary Graphics that is released at once.
   m_ImageGraphics=this.CreateGraphics();
   m_ImageGraphics.DrawImage(m_pWorkImage,destRect);
   m_ImageGraphics.Dispose();
  }

  private void PictureBrowserControl_Paint(object sender, PaintEventArgs e) {
   if (m_pOriginalImage==null) return;
   // The PaintEventArgs graphics is unused, and drawing is left to the VisibleImageChanged
   // handler.
   PaintImage();
  }

  public void PictureBrowserControl_Scroll(object sender, ScrollEventArgs e) {
   if (ScrollChanged != null) ScrollChanged(null,e);
  }

  private void PictureBrowserControl_MouseDown(object sender, MouseEventArgs e)
  {
   // AutoScrollPosition reads as non-positive, so this stores the press point in content
   // coordinates. Scrolled 100 right, a click at x 50 gives |-100-50| = 150.
   m_pMouseDownPoint = new Point(Math.Abs(AutoScrollPosition.X - e.X),Math.Abs(AutoScrollPosition.Y - e.Y));
   m_bIsMoving = true;
  }

  private void PictureBrowserControl_MouseMove(object sender, MouseEventArgs e)
  {
    if (m_bIsMoving)
    {
        Point p = AutoScrollPosition;
        // The new scroll offset is the stored point minus the current mouse position. Moving from
        // the click above to x 20 gives -(20-150) = 130, so the content follows the pointer.
        p.X = -(e.X - m_pMouseDownPoint.X);
        p.Y = -(e.Y - m_pMouseDownPoint.Y);
        AutoScrollPosition = p;
        // Raised here as well, with empty arguments.
        if (ScrollChanged != null) ScrollChanged(null, EventArgs.Empty);
    }
  }

  private void PictureBrowserControl_MouseUp(object sender, MouseEventArgs e)
  {
    m_bIsMoving = false;
  }

  private void PictureBrowserControl_KeyDown(object sender, KeyEventArgs e)
  {
    // Modifiers must be exactly Control, so Ctrl+Shift does not zoom.
    if( Keys.Control == e.Modifiers && e.KeyCode == Keys.Add )
    {
      ZoomPercent += ZOOMPERCENT_STEP;
    }
    if( Keys.Control == e.Modifiers && e.KeyCode == Keys.Subtract )
    {
      ZoomPercent -= ZOOMPERCENT_STEP;
    }
  }

  protected override void Dispose(bool disposing)
  {
   if( disposing && ( components != null ) )
   {
      components.Dispose();
   }
   base.Dispose( disposing );
  }

  private void InitializeComponent()
  {
            this.SuspendLayout();
            // 
            // PictureBrowserControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Name = "PictureBrowserControl";
            this.Size = new System.Drawing.Size(545, 454);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PictureBrowserControl_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PictureBrowserControl_MouseMove);
            this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.PictureBrowserControl_Scroll);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBrowserControl_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBrowserControl_MouseUp);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PictureBrowserControl_KeyDown);
            this.ResumeLayout(false);

  }
 }

 public class Form1: Form {
  private PictureBrowserControl pictureBrowserControl1;
  
  public Form1() {
   InitializeComponent();
   // Loaded after InitializeComponent has docked the viewer to fill the form.
   pictureBrowserControl1.ImagePath=System.IO.Path.Combine(Application.StartupPath,"Data","Cyrodiil.jpg");
   }

   private System.ComponentModel.IContainer components = null;

   protected override void Dispose(bool disposing)
   {
      if( disposing && ( components != null ) )
      {
         components.Dispose();
      }
      base.Dispose( disposing );
   }

   private void InitializeComponent()
   {
            this.pictureBrowserControl1 = new CaldeLor.PictureBrowserControl();
            this.SuspendLayout();
            // 
            // pictureBrowserControl1
            // 
            this.pictureBrowserControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBrowserControl1.Location = new System.Drawing.Point(0, 0);
            this.pictureBrowserControl1.Name = "pictureBrowserControl1";
            this.pictureBrowserControl1.Size = new System.Drawing.Size(627, 484);
            this.pictureBrowserControl1.TabIndex = 0;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(627, 484);
            this.Controls.Add(this.pictureBrowserControl1);
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);

   }
 }
}

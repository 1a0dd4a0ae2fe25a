/*
 * A docked container that collapses to a thin toggle button and reopens to its earlier size. The
 * constructor records the starting size and minimum size. Each button click either saves the
 * current size and minimum and shrinks the control to the button's thickness along its dock axis,
 * or restores the saved pair. Setting Dock moves the button to the inner edge opposite the docked
 * side and picks the matching image list and arrow image. A designer lets child controls be
 * dropped onto the main panel at design time.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using System.Security.Permissions;
using System.Windows.Forms;

namespace CaldeLor
{
public delegate void DelegateVisibleChanged( bool IsVisible );

[Designer( typeof(DockPanelDesigner) )]
public class DockPanelControl: ContainerControl
{
    private Button btn;
    public Panel mainPanel;
    private ImageList ilHorizontal;
    private ImageList ilVertical;
    public DelegateVisibleChanged DockVisibleChanged;

    /// <summary>
    /// Size and minimum size saved while open and put back on the next click.
    /// </summary>
    private Size MinSize;
    private Size OriginalSize;
    /// <summary>
    /// Starts true, so the first click collapses the control.
    /// </summary>
    private bool IsOpened = true;

    protected override void Dispose(bool disposing)
    {
        if(disposing && (components != null))
            components.Dispose();

        base.Dispose(disposing);
    }

    public DockPanelControl()
    {
      InitializeComponent();
        OriginalSize = this.Size;
        MinSize      = this.MinimumSize;
    }

    private void btn_Click(object sender, EventArgs e)
    {
      // Flips the image between indexes 0 and 1: 1 becomes 0 and 0 becomes 1.
      btn.ImageIndex = Math.Abs(btn.ImageIndex - 1);
      if( !IsOpened )
      {
         this.Size = OriginalSize;
         this.MinimumSize = MinSize;
      }
      else
      {
         // Both values are saved before the minimum is cleared, because a nonzero minimum would
         // block the shrink below.
         OriginalSize = this.Size;
         MinSize = this.MinimumSize;
         this.MinimumSize = Size.Empty;
         // Left or right docking keeps only the button's width, and any other docking keeps only
         // its height. For example, docked Right with a 9-pixel button, a 334x361 control becomes
         // 9x361.
         if(Dock == DockStyle.Right || Dock == DockStyle.Left)
            this.Size = new Size(btn.Width, this.Height);
         else
            this.Size = new Size(this.Width, btn.Height);
      }
      IsOpened = !IsOpened;
    }

    public override DockStyle Dock
    {
      get { return base.Dock; }
      set {
         base.Dock = value;
           // Top and Bottom use the horizontal images and Left and Right use the vertical ones,
           // with a 9-pixel button. Fill and None leave the button as it is.
           switch(value) {
               case DockStyle.Top:
                  btn.Dock = DockStyle.Bottom;
                  btn.ImageList = ilHorizontal;
                  btn.ImageIndex = 1;
                  btn.Size = new Size(btn.Width,9);
                  break;
               case DockStyle.Bottom:
                  btn.Dock = DockStyle.Top;
                  btn.ImageList = ilHorizontal;
                  btn.ImageIndex = 0;
                  btn.Size = new Size(btn.Width,9);
                  break;
               case DockStyle.Left:
                  btn.Dock = DockStyle.Right;
                  btn.ImageList = ilVertical;
                  btn.ImageIndex = 0;
                  btn.Size = new Size(9,btn.Width);
                  break;
               case DockStyle.Right:
                  btn.Dock = DockStyle.Left;
                  btn.ImageList = ilVertical;
                  btn.ImageIndex = 1;
                  btn.Size = new Size(9,btn.Width);
                  break;
            }
      }
    }

    /// <summary>
    /// Content serialization makes the designer write the panel's own properties and children
    /// instead of assigning a new panel.
    /// </summary>
    [Localizable( false ),
     DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
    public Panel MainPanel
    {
      get { return mainPanel; }
      set { mainPanel = value; }
    }

#region Component Designer generated code
      private void InitializeComponent()
      {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DockPanelControl));
            this.mainPanel = new System.Windows.Forms.Panel();
            this.btn = new System.Windows.Forms.Button();
            this.ilHorizontal = new System.Windows.Forms.ImageList(this.components);
            this.ilVertical = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(325, 361);
            this.mainPanel.TabIndex = 1;
            // 
            // btn
            // 
            this.btn.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn.ImageIndex = 1;
            this.btn.Location = new System.Drawing.Point(325, 0);
            this.btn.Name = "btn";
            this.btn.Size = new System.Drawing.Size(9, 361);
            this.btn.TabIndex = 2;
            this.btn.UseVisualStyleBackColor = true;
            this.btn.Click += new System.EventHandler(this.btn_Click);
            // 
            // ilHorizontal
            // 
            this.ilHorizontal.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilHorizontal.ImageStream")));
            this.ilHorizontal.TransparentColor = System.Drawing.Color.Transparent;
            this.ilHorizontal.Images.SetKeyName(0, "CloseBottomDockPanel.bmp");
            this.ilHorizontal.Images.SetKeyName(1, "CloseTopDockPanel.bmp");
            this.ilHorizontal.Images.SetKeyName(2, "OpenBottomDockPanel.bmp");
            this.ilHorizontal.Images.SetKeyName(3, "OpenTopDockPanel.bmp");
            // 
            // ilVertical
            // 
            this.ilVertical.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilVertical.ImageStream")));
            this.ilVertical.TransparentColor = System.Drawing.Color.Transparent;
            this.ilVertical.Images.SetKeyName(0, "CloseLeftDockPanel.bmp");
            this.ilVertical.Images.SetKeyName(1, "CloseRightDockPanel.bmp");
            this.ilVertical.Images.SetKeyName(2, "OpenLeftDockPanel.bmp");
            this.ilVertical.Images.SetKeyName(3, "OpenRightDockPanel.bmp");
            // 
            // DockPanelControl
            // 
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.btn);
            this.Name = "DockPanel";
            this.Size = new System.Drawing.Size(334, 361);
            this.ResumeLayout(false);

      }
      #endregion

   /// <summary>
   /// Owns both image lists, so Dispose releases them.
   /// </summary>
   private System.ComponentModel.IContainer components = null;
}

[PermissionSet( SecurityAction.Demand, Name = "FullTrust" )]
public class DockPanelDesigner: System.Windows.Forms.Design.ParentControlDesigner
{
    public override void Initialize(IComponent component)
    {
        base.Initialize(component);

        DockPanelControl p = (DockPanelControl)component;
        // Makes the inner panel a design surface under the name "DockPanel", so dropped controls
        // land inside it.
        EnableDesignMode(p.MainPanel, "DockPanel");
    }
}
}

/*
 * A container with a caption button across the top that folds down to just that button and unfolds
 * to its remembered size. Clicks and the Expanded property both go through Collapse and Expand.
 * While the control is expanded, each SizeChanged stores the new size as OriginalSize. While it is
 * collapsed, a SizeChanged re-applies the collapse, so an outside resize does not reopen it.
 * TextCaption reads and writes the button's text, and a designer makes the inner panel a drop
 * target.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CaldeLor
{
[Designer(typeof(DockTextPanelDesigner))]
public class DockTextPanelControl: ContainerControl
{
    private bool      m_Expanded      = true;
    /// <summary>
    /// Expanded size to restore; the SizeChanged handler keeps it current while expanded.
    /// </summary>
    private Size      m_OriginalSize;
    /// <summary>
    /// Minimum size saved at the first collapse and reapplied by Expand.
    /// </summary>
    private Size      MinSize;

    public DockTextPanelControl()
    {
        InitializeComponent();
        // The handler is attached after InitializeComponent, so the designer-set size does not
        // pass through it. The next line then seeds OriginalSize with that 334x361 size.
        this.SizeChanged += new EventHandler(DockTextPanel_SizeChanged);
        OriginalSize = this.Size;
        MinSize      = this.MinimumSize;
    }

    private void btn_Click(object sender, EventArgs e)
    {
        if(m_Expanded) {
            Collapse();
        } else {
            Expand();
        }
    }

    private void Collapse()
    {
        // The flag is cleared before resizing so that the SizeChanged this raises re-applies the
        // collapse instead of recording the collapsed size as OriginalSize. That second call
        // finds the minimum already cleared and keeps the one saved for Expand.
        if(m_Expanded) {
            MinSize = this.MinimumSize;
        }
        m_Expanded       = false;
        this.MinimumSize = Size.Empty;
        // The collapsed height is the button height plus the vertical padding: 23 + 0 + 2 = 25
        // with the designer values. The width is kept.
        this.Size        = new Size(this.Width, btn.Height + this.Padding.Bottom + this.Padding.Top);
    }

    private void DockTextPanel_MouseMove(object sender, MouseEventArgs e)
    {
    }

    private void DockTextPanel_SizeChanged(object sender, EventArgs e)
    {
        if(m_Expanded) {
            OriginalSize = this.Size;
        } else {
            Collapse();
        }
    }

    private void Expand()
    {
        // The flag is set before resizing, so the SizeChanged raised by the next line records the
        // restored size instead of collapsing again.
        m_Expanded       = true;
        this.Size        = m_OriginalSize;
        // The minimum is restored after the size.
        this.MinimumSize = MinSize;
    }

    public override DockStyle Dock
    {
        get { return base.Dock; }
        set { base.Dock = value; }
    }

    [DefaultValue( true ),
     Browsable( true )]
    public bool Expanded
    {
        get { return m_Expanded; }
        set {
            // Only a real change acts. Because the value differs from the current state, a true
            // flag means the request is to collapse.
            if(value != m_Expanded) {
                if(m_Expanded) {
                    Collapse();
                } else {
                    Expand();
                }
            }
        }
    }

    [Localizable( false ),
    DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
    public Panel MainPanel
    {
        get { return mainPanel; }
        set { mainPanel = value; }
    }

    public Size OriginalSize
    {
        get { return m_OriginalSize; }
        // While expanded the new size is applied at once. While collapsed it is only stored, and
        // the next Expand uses it.
        set {
            m_OriginalSize = value;
            if(m_Expanded) {
                this.Size = m_OriginalSize;
            }
        }
    }

    [Browsable( true )]
    public string TextCaption
    {
        get { return btn.Text; }
        set { btn.Text = value; }
    }

    protected override void Dispose(bool disposing)
    {
        if(disposing && ( components != null )) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.mainPanel = new System.Windows.Forms.Panel();
        this.btn       = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // mainPanel
        // 
        this.mainPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.mainPanel.Dock        = System.Windows.Forms.DockStyle.Fill;
        this.mainPanel.Location    = new System.Drawing.Point(0, 23);
        this.mainPanel.Name        = "mainPanel";
        this.mainPanel.Size        = new System.Drawing.Size(334, 336);
        this.mainPanel.TabIndex    = 1;
        // 
        // btn
        // 
        this.btn.BackColor = System.Drawing.SystemColors.ControlLightLight;
        this.btn.Dock      = System.Windows.Forms.DockStyle.Top;
        this.btn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
        this.btn.ImageIndex = 1;
        this.btn.Location  = new System.Drawing.Point(0, 0);
        this.btn.Name      = "btn";
        this.btn.Size      = new System.Drawing.Size(334, 23);
        this.btn.TabIndex  = 2;
        this.btn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.btn.UseVisualStyleBackColor = false;
        this.btn.Click += new System.EventHandler(this.btn_Click);
        // 
        // DockTextPanel
        // 
        this.Controls.Add(this.mainPanel);
        this.Controls.Add(this.btn);
        this.Cursor    = Cursors.Default;
        this.Padding   = new System.Windows.Forms.Padding(0, 0, 0, 2);
        this.Size      = new System.Drawing.Size(334, 361);
        this.MouseMove += new MouseEventHandler(this.DockTextPanel_MouseMove);
        this.ResumeLayout(false);
    }

   private System.Windows.Forms.Panel mainPanel;
   private System.Windows.Forms.Button btn;
   private System.ComponentModel.IContainer components = null;
}

[PermissionSet( SecurityAction.Demand, Name = "FullTrust" )]
public class DockTextPanelDesigner: ParentControlDesigner
{
    public override void Initialize(IComponent component)
    {
        base.Initialize(component);

        DockTextPanelControl dockTextPanel = (DockTextPanelControl)component;
        // Exposes the inner panel as a design surface named "DockTextPanelControl".
        EnableDesignMode(dockTextPanel.MainPanel, "DockTextPanelControl");
    }
}

}

/*
 * Loads the selected marker's caption, type, state, map gate and description into the inputs. On
 * Apply it copies them back into that same marker, then raises the repaint event and then the
 * change event. Both combo boxes map SelectedIndex straight to the enum: the type list is filled
 * in enum order when the control is built, and the state list holds three fixed items. The panel
 * stays disabled until a marker is assigned, and assigning null blanks it and disables it again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OblivionMap
{
    /// <summary>
    /// Marker panel: shows the selected marker's fields for editing and writes them back into the
    /// marker when applied.
    /// </summary>
    public class MarkerEditControl : UserControl
    {
        private Label lblName;
        private TextBox txtName;
        private Label lblType;
        private ComboBox cmbType;
        private Label lblState;
        private ComboBox cmbState;
        private Label lblMapGate;
        private TextBox txtMapGate;
        private Label lblDescription;
        private TextBox txtDescription;
        private Button btnApply;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Raised after an edit is applied, so the map's markers are saved.
        /// </summary>
        public EventHandler ObjectChanged;
        /// <summary>
        /// Raised after an edit is applied, before ObjectChanged, so the map is redrawn.
        /// </summary>
        public EventHandler ObjectChangedNeedRepaint;
        private MarkerControl m_MarkerControl;

        public MarkerEditControl()
        {
            InitializeComponent();
            // Item indexes equal the enum values, so the selected index is the type or state.
            foreach (MarkerIconType type in Enum.GetValues(typeof(MarkerIconType)))
            {
                // Enum.GetValues returns the values in ascending order, so item N is the Nth
                // value. An enum member with a non-consecutive value would break the index-to-enum
                // casts below.
                cmbType.Items.Add(MarkerControl.GetMarkerIconTypeRusDescription(type));
            }
            // Starts empty and disabled until a marker is assigned.
            ClearData();
        }

        /// <summary>
        /// The marker selected on the map, or null when none is.
        /// </summary>
        public MarkerControl MarkerControl
        {
            get
            {
                return m_MarkerControl;
            }
            set
            {
                m_MarkerControl = value;
                // Clearing first also disables the panel. A null marker therefore leaves it blank,
                // and only a real marker re-enables it at the end.
                ClearData();
                if (m_MarkerControl == null) return;

                txtName.Text = m_MarkerControl.Caption;
                // Both combos use DropDownList style, so once a marker is loaded the user cannot
                // return them to -1. Apply therefore always casts a listed index.
                cmbType.SelectedIndex = (int)m_MarkerControl.ObjectType;
                cmbState.SelectedIndex = (int)m_MarkerControl.ActiveType;
                txtMapGate.Text = m_MarkerControl.MapGate;
                txtDescription.Text = m_MarkerControl.Description;
                this.Enabled = true;
            }
        }

        public void ClearData()
        {
            txtName.Text = "";
            cmbType.SelectedIndex = -1;
            cmbState.SelectedIndex = -1;
            txtMapGate.Text = "";
            txtDescription.Text = "";
            this.Enabled = false;
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // Nothing is written when no marker is selected.
            if (m_MarkerControl == null) return;

            m_MarkerControl.Caption = txtName.Text;
            m_MarkerControl.ObjectType = (MarkerIconType)cmbType.SelectedIndex;
            m_MarkerControl.ActiveType = (MarkerActiveType)cmbState.SelectedIndex;
            m_MarkerControl.MapGate = txtMapGate.Text;
            m_MarkerControl.Description = txtDescription.Text;

            // Both events pass the edited marker as sender, not this panel.
            if (ObjectChangedNeedRepaint != null) ObjectChangedNeedRepaint(m_MarkerControl, EventArgs.Empty);
            if (ObjectChanged != null) ObjectChanged(m_MarkerControl, EventArgs.Empty);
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
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblType = new Label();
            this.cmbType = new ComboBox();
            this.lblState = new Label();
            this.cmbState = new ComboBox();
            this.lblMapGate = new Label();
            this.txtMapGate = new TextBox();
            this.lblDescription = new Label();
            this.txtDescription = new TextBox();
            this.btnApply = new Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(3, 3);
            this.lblName.Name = "lblName";
            this.lblName.Text = "Название";
            // 
            // txtName
            // 
            this.txtName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtName.Location = new Point(3, 19);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(185, 20);
            this.txtName.TabIndex = 0;
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new Point(3, 45);
            this.lblType.Name = "lblType";
            this.lblType.Text = "Тип";
            // 
            // cmbType
            // 
            this.cmbType.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbType.Location = new Point(3, 61);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new Size(185, 21);
            this.cmbType.TabIndex = 1;
            // 
            // lblState
            // 
            this.lblState.AutoSize = true;
            this.lblState.Location = new Point(3, 88);
            this.lblState.Name = "lblState";
            this.lblState.Text = "Состояние";
            // 
            // cmbState
            // 
            this.cmbState.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.cmbState.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbState.Items.AddRange(new object[] {
            "Не посещенная",
            "Посещенная",
            "Активная"});
            this.cmbState.Location = new Point(3, 104);
            this.cmbState.Name = "cmbState";
            this.cmbState.Size = new Size(185, 21);
            this.cmbState.TabIndex = 2;
            // 
            // lblMapGate
            // 
            this.lblMapGate.AutoSize = true;
            this.lblMapGate.Location = new Point(3, 131);
            this.lblMapGate.Name = "lblMapGate";
            this.lblMapGate.Text = "Переход на карту";
            // 
            // txtMapGate
            // 
            this.txtMapGate.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtMapGate.Location = new Point(3, 147);
            this.txtMapGate.Name = "txtMapGate";
            this.txtMapGate.Size = new Size(185, 20);
            this.txtMapGate.TabIndex = 3;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new Point(3, 173);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Text = "Описание";
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtDescription.Location = new Point(3, 189);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ScrollBars = ScrollBars.Vertical;
            this.txtDescription.Size = new Size(185, 79);
            this.txtDescription.TabIndex = 4;
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnApply.Location = new Point(98, 273);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(90, 23);
            this.btnApply.TabIndex = 5;
            this.btnApply.Text = "Применить";
            this.btnApply.Click += new EventHandler(this.btnApply_Click);
            // 
            // MarkerEditControl
            // 
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.cmbType);
            this.Controls.Add(this.lblState);
            this.Controls.Add(this.cmbState);
            this.Controls.Add(this.lblMapGate);
            this.Controls.Add(this.txtMapGate);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.btnApply);
            this.Name = "MarkerEditControl";
            this.Size = new Size(193, 301);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

/*
 * A modal dialog that collects an image path, typed or picked with a file dialog, and a copy flag.
 * Callers read SelectedFilePath and IsNeedCopyFile after ShowDialog returns OK. OK is also the
 * AcceptButton, so pressing Enter goes through the same empty-path check. Cancel closes the dialog
 * through its preset DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OblivionMap
{
    /// <summary>
    /// Asks for a picture file to link to a marker, and whether to copy it into Images/.
    /// </summary>
    public class AddMarkerPhotoForm : Form
    {
        private Label lblFilePath;
        private TextBox txtFilePath;
        private Button btnBrowse;
        private CheckBox chkbxCopyFile;
        private Button btnOK;
        private Button btnCancel;
        private OpenFileDialog openFileDialog1;
        private System.ComponentModel.IContainer components = null;

        public AddMarkerPhotoForm()
        {
            InitializeComponent();
        }

        public string SelectedFilePath
        {
            // Returns the raw box text, untrimmed, whether it was typed or set by Browse. Before
            // OK, the only check is that it is not empty.
            get { return txtFilePath.Text; }
        }

        public bool IsNeedCopyFile
        {
            get { return chkbxCopyFile.Checked; }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // A cancelled file dialog leaves any path that was already typed.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txtFilePath.Text = openFileDialog1.FileName;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Whitespace-only text counts as empty. Returning without setting DialogResult leaves
            // it at None, so the modal dialog stays open and the user can correct the path.
            if (txtFilePath.Text.Trim() == "")
            {
                MessageBox.Show("Выберите файл изображения");
                return;
            }
            this.DialogResult = DialogResult.OK;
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
            this.lblFilePath = new Label();
            this.txtFilePath = new TextBox();
            this.btnBrowse = new Button();
            this.chkbxCopyFile = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.openFileDialog1 = new OpenFileDialog();
            this.SuspendLayout();
            // 
            // lblFilePath
            // 
            this.lblFilePath.AutoSize = true;
            this.lblFilePath.Location = new Point(9, 9);
            this.lblFilePath.Name = "lblFilePath";
            this.lblFilePath.Text = "Файл изображения";
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new Point(12, 25);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new Size(330, 20);
            this.txtFilePath.TabIndex = 0;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new Point(348, 23);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(30, 23);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            // 
            // chkbxCopyFile
            // 
            this.chkbxCopyFile.AutoSize = true;
            this.chkbxCopyFile.Location = new Point(12, 53);
            this.chkbxCopyFile.Name = "chkbxCopyFile";
            this.chkbxCopyFile.TabIndex = 2;
            this.chkbxCopyFile.Text = "Скопировать файл в папку Images";
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(222, 80);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(303, 80);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Отмена";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Изображения|*.jpg;*.jpeg;*.png;*.bmp;*.gif|Все файлы|*.*";
            this.openFileDialog1.Title = "Выбор изображения";
            // 
            // AddMarkerPhotoForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(390, 115);
            this.Controls.Add(this.lblFilePath);
            this.Controls.Add(this.txtFilePath);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.chkbxCopyFile);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddMarkerPhotoForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Добавить изображение";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

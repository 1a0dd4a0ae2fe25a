/*
 * Shows a fixed-size, read-only About dialog centred on its owner, filling its text box on load
 * from About.txt in the application's startup folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


namespace OblivionMap
{
    public class AboutForm : Form
    {
        private TextBox txtAbout;
        private System.ComponentModel.IContainer components = null;

        public AboutForm()
        {
            InitializeComponent();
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
            this.txtAbout = new TextBox();
            this.SuspendLayout();
            // 
            // txtAbout
            // 
            this.txtAbout.BackColor = SystemColors.Control;
            this.txtAbout.Dock = DockStyle.Fill;
            this.txtAbout.Location = new Point(0, 0);
            this.txtAbout.Multiline = true;
            this.txtAbout.Name = "txtAbout";
            this.txtAbout.ReadOnly = true;
            this.txtAbout.ScrollBars = ScrollBars.Vertical;
            this.txtAbout.Size = new Size(571, 549);
            this.txtAbout.TabIndex = 0;
            // 
            // AboutForm
            // 
            this.ClientSize = new Size(571, 549);
            this.Controls.Add(this.txtAbout);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
            this.Load += new EventHandler(this.About_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void About_Load(object sender, EventArgs e)
        {
            string fileName = Path.Combine(Application.StartupPath, "About.txt");
            // Decoded with Encoding.Default, so the file must be saved in that encoding; if the
            // file is missing, File.ReadAllText throws inside the Load handler.
            txtAbout.Text = File.ReadAllText(fileName, System.Text.Encoding.Default);
        }
 
    }
}

/*
 * Main window that hosts the map control. The constructor loads the saved options, applies this
 * form's saved size and position, assigns the form and the options to FullControl's static
 * members, and loads the maps. On closing, it writes the current map settings and window state
 * back to the options file.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

#endregion

namespace OblivionMap
{
    public partial class MainForm : Form
    {
        Options options;
        private bool IsFirstClosing = true;

        public MainForm()
        {
            InitializeComponent();

            FullControl.OwnerForm = this;

            options=new Options();
            options.Load();
            options.GetOptions(this);
            FullControl.Options = options;

            fullControl1.LoadMaps();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {

            LoadMaps();
        }

        private void LoadMaps()
        {
            fullControl1.LoadMaps();
        }

        #region Threads

        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            AsyncLoadMaps();
        }
        void bw_DoWork(BackgroundWorker bw)
        {
            AsyncLoadMaps();
        }
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }
        delegate void DelegateLoadMaps();
        private void AsyncLoadMaps()
        {
            DelegateLoadMaps delegateLoadMaps = new DelegateLoadMaps(fullControl1.LoadMaps);
            fullControl1.Invoke(delegateLoadMaps);

        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Map settings come from the control, marker colors are carried over from the options
            // loaded at start, and only this form's state is kept at the top level.
            Options options = fullControl1.GetMapOptions();
            options.markerOptions = this.options.markerOptions;

            options.formStates=new List<Options.FormState>();
            options.formStates.Add(Options.GetFormOptions(this));
            options.Save();
            // On the re-entry below, IsFirstClosing is false, so objects are saved only once. That
            // second pass saves the options again and, with no owned forms left, does not call
            // Close again.
            if (IsFirstClosing)
                fullControl1.SaveObjects();
            if (this.OwnedForms.Length != 0)
            {
                // Walks backward because each removal shrinks OwnedForms.
                for (int i = this.OwnedForms.Length - 1; i > -1; i--)
                {
                    this.RemoveOwnedForm(this.OwnedForms[i]);
                }
                IsFirstClosing = false;
                this.Close();
            }
        }
        
        #endregion

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutForm aboutFrm = new AboutForm();
            aboutFrm.ShowDialog();
            aboutFrm.Dispose();
        }



    }
}

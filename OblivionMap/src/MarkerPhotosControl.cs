/*
 * Shows the photos linked to one marker, reading and changing its PhotoLinks list of file paths in
 * place. Assigning MarkerControl resets the view and shows the first photo; every later display
 * goes through ShowPhoto, which keeps CurrentPhotoIndex, the counter text and the enabled buttons
 * in step. Adding and deleting edit the list and then show a photo again, and a double-click opens
 * the current file with the program the shell associates with it.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace OblivionMap
{
    public partial class MarkerPhotosControl : UserControl
    {
        private MarkerControl m_MarkerControl = null;

        /// <summary>
        /// Index into PhotoLinks of the shown photo; -1 after the last link is deleted.
        /// </summary>
        private int CurrentPhotoIndex = 0;

        /// <summary>
        /// Created on the first add and reused for later ones.
        /// </summary>
        private AddMarkerPhotoForm m_AddMarkerPhotoForm = null;
        
        public MarkerPhotosControl()
        {
            InitializeComponent();
        }

        public MarkerControl MarkerControl
        {
            set
            {
                // Assigning the same marker again keeps the current photo instead of resetting to
                // the first.
                if (value == m_MarkerControl) return;

                m_MarkerControl = value;

                // The shown photo is released with its file; ErrorImage is shared and kept.
                if (pictureBox1.Image != null && pictureBox1.Image != pictureBox1.ErrorImage) pictureBox1.Image.Dispose();
                pictureBox1.Image = null;
                lblNoImage.Visible = true;

                tsbPrevPhoto.Enabled = false;
                tsbNextPhoto.Enabled = false;
                tsbAddPhoto.Enabled = false;
                tsbDelPhoto.Enabled = false;
                
                tslInfo.Text = "0/0";
                toolTip1.SetToolTip(pictureBox1, "");

                // With no marker everything stays disabled; with one, adding is allowed even when
                // it has no photos yet.
                if (m_MarkerControl == null) return;

                tsbAddPhoto.Enabled = true;

                if (m_MarkerControl.PhotoLinks.Count == 0) return;

                ShowPhoto(0);

            }
        }

        /// <summary>
        /// An index of -1 means no photo: every button but add turns off and the label stays. For 3
        /// links and index 2, Next is off, Previous and Delete are on and the counter reads 3/3. An
        /// index past the end only updates the buttons, and a missing file shows ErrorImage.
        /// </summary>
        private void ShowPhoto(int photoIndex)
        {
            toolTip1.SetToolTip(pictureBox1, "");
            lblNoImage.Visible = true;

            tslInfo.Text = "0/0";
            CurrentPhotoIndex = photoIndex;
            tsbNextPhoto.Enabled = ((photoIndex < m_MarkerControl.PhotoLinks.Count -1) && (photoIndex != -1));
            tsbPrevPhoto.Enabled = (photoIndex > 0);
            tsbDelPhoto.Enabled = (photoIndex != -1);

            if (photoIndex == -1) return;
            if (photoIndex > m_MarkerControl.PhotoLinks.Count - 1) return;

            lblNoImage.Visible = false;
            tslInfo.Text = (CurrentPhotoIndex + 1).ToString() + "/" + m_MarkerControl.PhotoLinks.Count.ToString();

            toolTip1.SetToolTip(pictureBox1, m_MarkerControl.PhotoLinks[photoIndex]);

            // The photo shown before is released, since Image.FromFile keeps its file locked.
            if (pictureBox1.Image != null && pictureBox1.Image != pictureBox1.ErrorImage) pictureBox1.Image.Dispose();
            if (!File.Exists(m_MarkerControl.PhotoLinks[photoIndex]))
            {
                pictureBox1.Image= pictureBox1.ErrorImage;
            }
            else pictureBox1.Image = System.Drawing.Image.FromFile(m_MarkerControl.PhotoLinks[photoIndex]);
        }

        private void tsbPrevPhoto_Click(object sender, EventArgs e)
        {
            ShowPhoto(CurrentPhotoIndex - 1);
        }

        private void tsbNextPhoto_Click(object sender, EventArgs e)
        {
            ShowPhoto(CurrentPhotoIndex + 1);
        }

        /// <summary>
        /// Yes deletes the file and the link, No only the link, Cancel nothing. The shown image is
        /// released first so File.Delete can reach the file. With 3 links, deleting index 2 shows
        /// index 1; deleting the only link leaves -1 and the empty view.
        /// </summary>
        private void tsbDelPhoto_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("Удалить и файл?", "Удаление ссылки на изображение", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            if (dr == DialogResult.Cancel) return;

            System.Drawing.Image shownImage = pictureBox1.Image;
            pictureBox1.Image = null;
            if (shownImage != null && shownImage != pictureBox1.ErrorImage) shownImage.Dispose();
            
            if (dr == DialogResult.Yes)
            {
                try
                {
                    File.Delete(m_MarkerControl.PhotoLinks[CurrentPhotoIndex]);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Не удалось удалить файл!" + Environment.NewLine + ex.Message);
                }
            }

            m_MarkerControl.PhotoLinks.RemoveAt(CurrentPhotoIndex);

            if (m_MarkerControl.PhotoLinks.Count > CurrentPhotoIndex) ShowPhoto(CurrentPhotoIndex);
            else
            {
                CurrentPhotoIndex--;
            }

            ShowPhoto(CurrentPhotoIndex);

        }

        /// <summary>
        /// The chosen path is linked as is or, when the dialog asks for a copy, copied under the
        /// same file name into an Images folder beside the executable and linked there; the new
        /// photo is then shown as the last one.
        /// </summary>
        private void tsbAddPhoto_Click(object sender, EventArgs e)
        {
            if (m_AddMarkerPhotoForm == null) m_AddMarkerPhotoForm = new AddMarkerPhotoForm();

            if (m_AddMarkerPhotoForm.ShowDialog() != DialogResult.OK) return;

            string selectedFilePath = m_AddMarkerPhotoForm.SelectedFilePath;

            // If the copy fails, for example because a file with that name already exists, no link
            // is added.
            if (m_AddMarkerPhotoForm.IsNeedCopyFile)
            {
                try
                {
                    string Path = System.IO.Path.Combine(Application.StartupPath, "Images");
                    if (!System.IO.Directory.Exists(Path)) System.IO.Directory.CreateDirectory(Path);
                    selectedFilePath = System.IO.Path.Combine(Path, System.IO.Path.GetFileName(m_AddMarkerPhotoForm.SelectedFilePath));
                    File.Copy(m_AddMarkerPhotoForm.SelectedFilePath, selectedFilePath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Ошибка копирования файла" + Environment.NewLine + ex.Message);
                    return;
                }
            }

            m_MarkerControl.PhotoLinks.Add(selectedFilePath); 

            ShowPhoto(m_MarkerControl.PhotoLinks.Count-1);
        }

        /// <summary>
        /// Process.Start on a file path opens it with its associated program.
        /// </summary>
        private void pictureBox1_DoubleClick(object sender, EventArgs e)
        {
            if (m_MarkerControl == null || m_MarkerControl.PhotoLinks.Count == 0) return;

            if (!File.Exists(m_MarkerControl.PhotoLinks[CurrentPhotoIndex])) return;

            System.Diagnostics.Process.Start(m_MarkerControl.PhotoLinks[CurrentPhotoIndex]);

        }

    }
}

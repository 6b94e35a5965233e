/*
 * Collects a caption, an upload service and a "post on Twitter" choice for a picture, and hands
 * them to the owning code through events instead of uploading anything itself. The owner supplies
 * the picture through SetThumbnailImage, which draws a letterboxed copy into a bitmap the form
 * keeps until FormClosed. Load restores the service and checkbox from Config, and Submit writes
 * them back before raising SubmitTweetEvent. The Cancel button, Escape (through CancelButton) and
 * the window close command all go through DoClose, so cancelling always asks for confirmation
 * first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DesktopTweet
{
    public delegate void OnSubmitTweet(WritePicTweetForm sender, EventTweetArgs e);
    public delegate void OnCancelTweet(WritePicTweetForm sender);
    public delegate void OnCopyImage(WritePicTweetForm sender);
    public delegate void OnSaveImage(WritePicTweetForm sender);

    public partial class WritePicTweetForm : Form
    {
        public event OnSubmitTweet SubmitTweetEvent;
        public event OnCancelTweet CancelTweetEvent;
        public event OnCopyImage CopyImageToClipboard;
        public event OnSaveImage SaveImageToDisk;
        private Bitmap _thumbnail = null;
        /// <summary>
        /// Set by WndProc when a system close command arrives, so FormClosing can tell a user close
        /// from a close started in code.
        /// </summary>
        private bool UserInitiatedClose = false;

        public WritePicTweetForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns false and keeps the current thumbnail for a null or zero-sized image. Otherwise
        /// the image fills the box along one axis and is centred on black. Example: a 400x200 image
        /// in the 203x151 box has ratio 2.0, which is above about 1.34, so the width is fitted: the
        /// height becomes 101 and Y = 75 - 50 = 25.
        /// </summary>
        public bool SetThumbnailImage(Image img)
        {
            Graphics g = null;
            Size destSize = picThumbnail.Size;

            if ((null == img) || (0 == img.Width) || (0 == img.Height)) { return false; }
            Rectangle dest = new Rectangle(Point.Empty, destSize);
            Rectangle source = new Rectangle(Point.Empty, new Size(img.Width, img.Height));
            // An image smaller than the box in both directions is centred without scaling. For
            // example, 100x50 gives X = (int)(101.5 - 50) = 51 and Y = (int)(75.5 - 25) = 50.
            if ((img.Width < destSize.Width) && (img.Height < destSize.Height))
            {
                dest.Size = img.Size;
                dest.X = (int)((float)destSize.Width * 0.5f - (float)dest.Width * 0.5f);
                dest.Y = (int)((float)destSize.Height * 0.5f - (float)dest.Height * 0.5f);
            }
            // Wider in shape than the box: fit the width; otherwise fit the height.
            else if ((float)img.Width / (float)img.Height > (float)destSize.Width / (float)destSize.Height)
            {
                dest.Height = (int)((float)destSize.Width * ((float)img.Height / (float)img.Width));
                dest.Y = destSize.Height / 2 - dest.Height / 2;
            }
            else
            {
                dest.Width = (int)((float)destSize.Height * ((float)img.Width / (float)img.Height));
                dest.X = destSize.Width / 2 - dest.Width / 2;
            }
            try
            {
                // Graphics.FromImage refuses indexed formats (GIF), so the thumbnail is always 32-bit.
                _thumbnail = new Bitmap(destSize.Width, destSize.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                // Mono reports 0 DPI for new bitmaps and some JPEGs, which SetResolution refuses.
                if (img.HorizontalResolution > 0 && img.VerticalResolution > 0)
                    _thumbnail.SetResolution(img.HorizontalResolution, img.VerticalResolution);
                g = Graphics.FromImage(_thumbnail);
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.Clear(Color.Black);
                g.DrawImage(img, dest, source, GraphicsUnit.Pixel);
            }
            finally
            {
                g.Dispose();
            }
            picThumbnail.Image = _thumbnail;
            return true;
        }

        /// <summary>
        /// Raises CancelTweetEvent only after MainForm.ConfirmCancelTweet agrees. Actually closing
        /// the form is left to the event's handler.
        /// </summary>
        private void DoClose()
        {
            if (MainForm.ConfirmCancelTweet())
            {
                if (null != CancelTweetEvent) { CancelTweetEvent(this); }
            }
        }

        private void WritePicTweetForm_Load(object sender, EventArgs e)
        {
            chkPostToTwitter.Checked = Config.AppSettings.InternalData.PostPicsToTwitter;
            TwitterUploadServices.PopulateCollection(cmbUploadServices.Items);
            string userLastService = Config.AppSettings.InternalData.LastUploadService;
            // An empty saved name selects the first service. Otherwise the saved name must match
            // an item exactly under String.Compare, and if nothing matches the selection is left
            // as PopulateCollection left it.
            if (userLastService.Length > 0)
            {
                int index = 0;
                foreach (string str in cmbUploadServices.Items)
                {
                    if (0 == String.Compare(str, userLastService))
                    {
                        cmbUploadServices.SelectedIndex = index;
                        break;
                    }
                    index++;
                }
            }
            else
            {
                cmbUploadServices.SelectedIndex = 0;
            }
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            // An empty caption needs a Yes answer. Any other answer returns before any setting is
            // saved or any event is raised.
            if ((txtTweet.Text.Length <= 0) &&
                (DialogResult.Yes != MessageBox.Show("You haven't written anything! Are you sure you want to send now?", "Warning! No Tweet was entered!", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation)))
            {
                return;
            }
            // The choices are saved before the event is raised, so the next Load offers the same
            // service and checkbox state.
            Config.AppSettings.InternalData.PostPicsToTwitter = chkPostToTwitter.Checked;
            Config.AppSettings.InternalData.LastUploadService = (string)cmbUploadServices.SelectedItem;
            Config.SaveSettings();
            // The service is passed by index, so it relies on the order in which
            // PopulateCollection added the items.
            if (null != SubmitTweetEvent) { SubmitTweetEvent(this, new EventTweetArgs(txtTweet.Text, cmbUploadServices.SelectedIndex, chkPostToTwitter.Checked)); }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DoClose();
        }

        private void WritePicTweetForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases the bitmap built by SetThumbnailImage, which picThumbnail still displays
            // until the form is gone.
            _thumbnail.Dispose();
        }

        /// <summary>
        /// SC_CLOSE arrives from the close box, the system menu or Alt+F4. It does not arrive for
        /// Close() called from code.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            const int WM_SYSCOMMAND = 0x112;
            const int SC_CLOSE = 0xF060;

            if (WM_SYSCOMMAND == (m.Msg))
            {
                if (SC_CLOSE == m.WParam.ToInt32())
                {
                    // The close was user-initiated.
                    UserInitiatedClose = true;
                }
            }

            base.WndProc(ref m);
        }

        private void WritePicTweetForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The flag is cleared before cancelling, so a later Close() from the handler of
            // CancelTweetEvent is not intercepted again.
            if (UserInitiatedClose)
            {
                UserInitiatedClose = false;
                e.Cancel = true;
                DoClose();
            }
        }

        private void txtTweet_TextChanged(object sender, EventArgs e)
        {
            // Shows the length only. Nothing stops text longer than 140 characters.
            lblCharCount.Text = String.Format("{0}", txtTweet.Text.Length);
        }

        private void btnCopyImage_Click(object sender, EventArgs e)
        {
            // Copy and Save only notify the owner, which holds the full image.
            if (null != this.CopyImageToClipboard) { this.CopyImageToClipboard(this); }
        }

        private void btnSaveImg_Click(object sender, EventArgs e)
        {
            if (null != this.SaveImageToDisk) { this.SaveImageToDisk(this); }
        }
    }
}

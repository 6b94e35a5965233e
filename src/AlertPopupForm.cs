using System;
using System.Drawing;
using System.Windows.Forms;

namespace DesktopTweet
{
    /// <summary>
    /// Tells the user how an upload ended. The message is a read-only text box, so an address
    /// in it can be selected and copied.
    /// </summary>
    public class AlertPopupForm : Form
    {
        private TextBox txtMessage;
        private Button btnOK;

        public AlertPopupForm()
        {
            this.txtMessage = new TextBox();
            this.btnOK = new Button();

            this.txtMessage.BackColor = Color.FromArgb(64, 64, 64);
            this.txtMessage.BorderStyle = BorderStyle.None;
            this.txtMessage.ForeColor = Color.White;
            this.txtMessage.Location = new Point(10, 10);
            this.txtMessage.Multiline = true;
            this.txtMessage.ReadOnly = true;
            this.txtMessage.Size = new Size(300, 80);

            this.btnOK.BackColor = Color.DimGray;
            this.btnOK.Location = new Point(213, 95);
            this.btnOK.Size = new Size(97, 27);
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            this.AcceptButton = this.btnOK;
            this.BackColor = Color.FromArgb(64, 64, 64);
            this.ForeColor = Color.White;
            this.ClientSize = new Size(320, 130);
            this.Controls.AddRange(new Control[] { txtMessage, btnOK });
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
        }

        public void SetSuccessMessage(string url)
        {
            Text = "Picture Uploaded! - DesktopTweet";
            txtMessage.Text = "Your picture was uploaded! It is at:\r\n\r\n" + url;
        }

        public void SetTimeoutError(string serviceName)
        {
            Text = "Upload Failed! - DesktopTweet";
            txtMessage.Text = string.Format("{0} did not answer!\r\n\r\n" +
                "Choose Retry Upload or Save Picture from the tray menu.", serviceName);
        }

        public void SetGenericError(string msg)
        {
            Text = "Upload Failed! - DesktopTweet";
            txtMessage.Text = "The picture could not be uploaded:\r\n\r\n" + msg;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

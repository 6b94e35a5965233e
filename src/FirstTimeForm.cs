using System;
using System.Drawing;
using System.Windows.Forms;

namespace DesktopTweet
{
    /// <summary>
    /// Shown on the first run: where the program lives and how to take a picture.
    /// </summary>
    public class FirstTimeForm : Form
    {
        private PictureBox picLogo;
        private Label lblWelcome;
        private Button btnOK;

        public FirstTimeForm()
        {
            this.picLogo = new PictureBox();
            this.lblWelcome = new Label();
            this.btnOK = new Button();

            this.picLogo.Image = global::DesktopTweet.Properties.Resources.form_header_dt;
            this.picLogo.Location = new Point(1, 1);
            this.picLogo.Size = new Size(318, 42);

            Hotkeys keys = Config.AppSettings.Hotkeys;
            this.lblWelcome.Location = new Point(10, 50);
            this.lblWelcome.Size = new Size(300, 130);
            this.lblWelcome.Text = "Welcome to DesktopTweet!\r\n\r\n" +
                "DesktopTweet lives in the system tray, next to the clock. Right-click its icon for the menu.\r\n\r\n" +
                "To take a picture, choose \"Tweet Picture\" from that menu, double-click the icon, or press " +
                HotKeyTextBox.Describe(keys.ScreenRegionHotkey.Modifiers, keys.ScreenRegionHotkey.Key) +
                ". Drag and size the box, then press Enter or double-click it.";

            this.btnOK.BackColor = Color.DimGray;
            this.btnOK.Location = new Point(210, 185);
            this.btnOK.Size = new Size(97, 27);
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            this.AcceptButton = this.btnOK;
            this.BackColor = Color.FromArgb(64, 64, 64);
            this.ForeColor = Color.White;
            this.ClientSize = new Size(318, 220);
            this.Controls.AddRange(new Control[] { picLogo, lblWelcome, btnOK });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Icon = global::DesktopTweet.Properties.Resources.logo;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Welcome - DesktopTweet";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

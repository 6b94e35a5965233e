using System;
using System.Drawing;
using System.Windows.Forms;

namespace DesktopTweet
{
    /// <summary>
    /// Asks for the Twitter login. OK stores it into Config.AppSettings.Login and saves.
    /// </summary>
    public class LoginForm : Form
    {
        private PictureBox picLogo;
        private Label lblFailed;
        private Label lblUsername;
        private TextBox txtUsername;
        private Label lblPassword;
        private TextBox txtPassword;
        private CheckBox chkRemember;
        private Button btnOK;
        private Button btnCancel;

        public LoginForm()
        {
            InitializeComponent();

            TwitterLogin login = Config.AppSettings.Login;
            txtUsername.Text = login.UserName;
            txtPassword.Text = login.Password;
            chkRemember.Checked = login.RememberLogin;
        }

        private void InitializeComponent()
        {
            this.picLogo = new PictureBox();
            this.lblFailed = new Label();
            this.lblUsername = new Label();
            this.txtUsername = new TextBox();
            this.lblPassword = new Label();
            this.txtPassword = new TextBox();
            this.chkRemember = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();

            this.picLogo.Image = global::DesktopTweet.Properties.Resources.form_header_dt;
            this.picLogo.Location = new Point(1, 1);
            this.picLogo.Size = new Size(318, 42);

            this.lblFailed.AutoSize = true;
            this.lblFailed.ForeColor = Color.FromArgb(255, 128, 128);
            this.lblFailed.Location = new Point(10, 50);
            this.lblFailed.Text = "Twitter refused that login! Please check your details.";
            this.lblFailed.Visible = false;

            this.lblUsername.AutoSize = true;
            this.lblUsername.Location = new Point(10, 75);
            this.lblUsername.Text = "Username:";

            this.txtUsername.BackColor = Color.DimGray;
            this.txtUsername.BorderStyle = BorderStyle.FixedSingle;
            this.txtUsername.ForeColor = Color.White;
            this.txtUsername.Location = new Point(80, 72);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new Size(225, 20);
            this.txtUsername.TabIndex = 1;

            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new Point(10, 102);
            this.lblPassword.Text = "Password:";

            this.txtPassword.BackColor = Color.DimGray;
            this.txtPassword.BorderStyle = BorderStyle.FixedSingle;
            this.txtPassword.ForeColor = Color.White;
            this.txtPassword.Location = new Point(80, 99);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(225, 20);
            this.txtPassword.TabIndex = 2;
            this.txtPassword.UseSystemPasswordChar = true;

            this.chkRemember.AutoSize = true;
            this.chkRemember.Location = new Point(80, 126);
            this.chkRemember.Name = "chkRemember";
            this.chkRemember.TabIndex = 3;
            this.chkRemember.Text = "Remember Me";

            this.btnCancel.BackColor = Color.DimGray;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(127, 155);
            this.btnCancel.Size = new Size(78, 27);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "&Cancel";

            this.btnOK.BackColor = Color.DimGray;
            this.btnOK.Location = new Point(210, 155);
            this.btnOK.Size = new Size(97, 27);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.BackColor = Color.FromArgb(64, 64, 64);
            this.ForeColor = Color.White;
            this.ClientSize = new Size(318, 190);
            this.Controls.AddRange(new Control[] { picLogo, lblFailed, lblUsername, txtUsername,
                lblPassword, txtPassword, chkRemember, btnOK, btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Icon = global::DesktopTweet.Properties.Resources.logo;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Twitter Login - DesktopTweet";
        }

        /// <summary>
        /// Tells the user that the last login was refused.
        /// </summary>
        public void SetLoginAttemptFailed()
        {
            lblFailed.Visible = true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            TwitterLogin login = Config.AppSettings.Login;
            login.UserName = txtUsername.Text;
            login.Password = txtPassword.Text;
            login.RememberLogin = chkRemember.Checked;
            Config.SaveSettings();

            DialogResult = DialogResult.OK;
        }
    }
}

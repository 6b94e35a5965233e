namespace DesktopTweet
{
    partial class SettingsForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSaveSettings = new System.Windows.Forms.Button();
            this.gbExtra = new DesktopTweet.BorderGroupBox();
            this.chkDoPrintScreen = new System.Windows.Forms.CheckBox();
            this.chkUpdatesCheck = new System.Windows.Forms.CheckBox();
            this.chkShowSuccess = new System.Windows.Forms.CheckBox();
            this.chkWindowsStartup = new System.Windows.Forms.CheckBox();
            this.gbHotkey = new DesktopTweet.BorderGroupBox();
            this.cmbHotkeys = new System.Windows.Forms.ComboBox();
            this.txtHotkey = new DesktopTweet.HotKeyTextBox();
            this.lblCommand = new System.Windows.Forms.Label();
            this.lblHotkey = new System.Windows.Forms.Label();
            this.gbLogin = new DesktopTweet.BorderGroupBox();
            this.chkRemember = new System.Windows.Forms.CheckBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblUsername = new System.Windows.Forms.Label();
            this.txtUsername = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.gbExtra.SuspendLayout();
            this.gbHotkey.SuspendLayout();
            this.gbLogin.SuspendLayout();
            this.SuspendLayout();
            // 
            // picLogo
            // 
            this.picLogo.Image = global::DesktopTweet.Properties.Resources.form_header_dt;
            this.picLogo.InitialImage = null;
            this.picLogo.Location = new System.Drawing.Point(1, 1);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(318, 42);
            this.picLogo.TabIndex = 4;
            this.picLogo.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.DimGray;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderSize = 10;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(127, 342);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(78, 27);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSaveSettings
            // 
            this.btnSaveSettings.BackColor = System.Drawing.Color.DimGray;
            this.btnSaveSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSaveSettings.ForeColor = System.Drawing.Color.White;
            this.btnSaveSettings.Location = new System.Drawing.Point(210, 342);
            this.btnSaveSettings.Name = "btnSaveSettings";
            this.btnSaveSettings.Size = new System.Drawing.Size(97, 27);
            this.btnSaveSettings.TabIndex = 10;
            this.btnSaveSettings.Text = "&Save!";
            this.btnSaveSettings.UseVisualStyleBackColor = false;
            this.btnSaveSettings.Click += new System.EventHandler(this.btnSaveSettings_Click);
            // 
            // gbExtra
            // 
            this.gbExtra.BorderColor = System.Drawing.Color.DimGray;
            this.gbExtra.Controls.Add(this.chkDoPrintScreen);
            this.gbExtra.Controls.Add(this.chkUpdatesCheck);
            this.gbExtra.Controls.Add(this.chkShowSuccess);
            this.gbExtra.Controls.Add(this.chkWindowsStartup);
            this.gbExtra.ForeColor = System.Drawing.Color.White;
            this.gbExtra.Location = new System.Drawing.Point(10, 238);
            this.gbExtra.Name = "gbExtra";
            this.gbExtra.Size = new System.Drawing.Size(297, 98);
            this.gbExtra.TabIndex = 9;
            this.gbExtra.TabStop = false;
            this.gbExtra.Text = "Extra Settings";
            // 
            // chkDoPrintScreen
            // 
            this.chkDoPrintScreen.AutoSize = true;
            this.chkDoPrintScreen.Location = new System.Drawing.Point(15, 18);
            this.chkDoPrintScreen.Name = "chkDoPrintScreen";
            this.chkDoPrintScreen.Size = new System.Drawing.Size(264, 17);
            this.chkDoPrintScreen.TabIndex = 9;
            this.chkDoPrintScreen.Text = "Set 'PrintScreen' hotkeys to control DesktopTweet";
            this.chkDoPrintScreen.UseVisualStyleBackColor = true;
            // 
            // chkUpdatesCheck
            // 
            this.chkUpdatesCheck.AutoSize = true;
            this.chkUpdatesCheck.Location = new System.Drawing.Point(15, 75);
            this.chkUpdatesCheck.Name = "chkUpdatesCheck";
            this.chkUpdatesCheck.Size = new System.Drawing.Size(250, 17);
            this.chkUpdatesCheck.TabIndex = 8;
            this.chkUpdatesCheck.Text = "Automatically check for DesktopTweet updates";
            this.chkUpdatesCheck.UseVisualStyleBackColor = true;
            // 
            // chkShowSuccess
            // 
            this.chkShowSuccess.AutoSize = true;
            this.chkShowSuccess.Location = new System.Drawing.Point(15, 37);
            this.chkShowSuccess.Name = "chkShowSuccess";
            this.chkShowSuccess.Size = new System.Drawing.Size(273, 17);
            this.chkShowSuccess.TabIndex = 6;
            this.chkShowSuccess.Text = "Display a success message after the picture uploads";
            this.chkShowSuccess.UseVisualStyleBackColor = true;
            // 
            // chkWindowsStartup
            // 
            this.chkWindowsStartup.AutoSize = true;
            this.chkWindowsStartup.Location = new System.Drawing.Point(15, 56);
            this.chkWindowsStartup.Name = "chkWindowsStartup";
            this.chkWindowsStartup.Size = new System.Drawing.Size(222, 17);
            this.chkWindowsStartup.TabIndex = 7;
            this.chkWindowsStartup.Text = "Open DesktopTweet on Windows startup";
            this.chkWindowsStartup.UseVisualStyleBackColor = true;
            // 
            // gbHotkey
            // 
            this.gbHotkey.BorderColor = System.Drawing.Color.DimGray;
            this.gbHotkey.Controls.Add(this.cmbHotkeys);
            this.gbHotkey.Controls.Add(this.txtHotkey);
            this.gbHotkey.Controls.Add(this.lblCommand);
            this.gbHotkey.Controls.Add(this.lblHotkey);
            this.gbHotkey.ForeColor = System.Drawing.Color.White;
            this.gbHotkey.Location = new System.Drawing.Point(10, 156);
            this.gbHotkey.Name = "gbHotkey";
            this.gbHotkey.Size = new System.Drawing.Size(297, 76);
            this.gbHotkey.TabIndex = 6;
            this.gbHotkey.TabStop = false;
            this.gbHotkey.Text = "Hotkeys Setup";
            // 
            // cmbHotkeys
            // 
            this.cmbHotkeys.BackColor = System.Drawing.Color.DimGray;
            this.cmbHotkeys.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHotkeys.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbHotkeys.ForeColor = System.Drawing.Color.White;
            this.cmbHotkeys.FormattingEnabled = true;
            this.cmbHotkeys.Items.AddRange(new object[] {
            "Tweet a screen region snapshot",
            "Tweet the full screen",
            "Tweet a pic from file"});
            this.cmbHotkeys.Location = new System.Drawing.Point(74, 18);
            this.cmbHotkeys.Name = "cmbHotkeys";
            this.cmbHotkeys.Size = new System.Drawing.Size(210, 21);
            this.cmbHotkeys.TabIndex = 4;
            this.cmbHotkeys.SelectedIndexChanged += new System.EventHandler(this.cmbHotkeys_SelectedIndexChanged);
            // 
            // txtHotkey
            // 
            this.txtHotkey.BackColor = System.Drawing.Color.DimGray;
            this.txtHotkey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtHotkey.ForeColor = System.Drawing.Color.White;
            this.txtHotkey.Key = System.Windows.Forms.Keys.None;
            this.txtHotkey.Location = new System.Drawing.Point(74, 46);
            this.txtHotkey.ModifierKeys = System.Windows.Forms.Keys.None;
            this.txtHotkey.Name = "txtHotkey";
            this.txtHotkey.Size = new System.Drawing.Size(210, 20);
            this.txtHotkey.TabIndex = 5;
            this.txtHotkey.Text = "None";
            this.txtHotkey.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtHotkey_KeyUp);
            // 
            // lblCommand
            // 
            this.lblCommand.AutoSize = true;
            this.lblCommand.Location = new System.Drawing.Point(12, 22);
            this.lblCommand.Name = "lblCommand";
            this.lblCommand.Size = new System.Drawing.Size(57, 13);
            this.lblCommand.TabIndex = 8;
            this.lblCommand.Text = "Command:";
            // 
            // lblHotkey
            // 
            this.lblHotkey.AutoSize = true;
            this.lblHotkey.Location = new System.Drawing.Point(12, 50);
            this.lblHotkey.Name = "lblHotkey";
            this.lblHotkey.Size = new System.Drawing.Size(44, 13);
            this.lblHotkey.TabIndex = 7;
            this.lblHotkey.Text = "Hotkey:";
            // 
            // gbLogin
            // 
            this.gbLogin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.gbLogin.BorderColor = System.Drawing.Color.DimGray;
            this.gbLogin.Controls.Add(this.chkRemember);
            this.gbLogin.Controls.Add(this.lblPassword);
            this.gbLogin.Controls.Add(this.txtPassword);
            this.gbLogin.Controls.Add(this.lblUsername);
            this.gbLogin.Controls.Add(this.txtUsername);
            this.gbLogin.ForeColor = System.Drawing.Color.White;
            this.gbLogin.Location = new System.Drawing.Point(12, 50);
            this.gbLogin.Name = "gbLogin";
            this.gbLogin.Size = new System.Drawing.Size(295, 100);
            this.gbLogin.TabIndex = 5;
            this.gbLogin.TabStop = false;
            this.gbLogin.Text = "Twitter Sign-In Details";
            // 
            // chkRemember
            // 
            this.chkRemember.AutoSize = true;
            this.chkRemember.ForeColor = System.Drawing.Color.White;
            this.chkRemember.Location = new System.Drawing.Point(74, 76);
            this.chkRemember.Name = "chkRemember";
            this.chkRemember.Size = new System.Drawing.Size(95, 17);
            this.chkRemember.TabIndex = 3;
            this.chkRemember.Text = "Remember Me";
            this.chkRemember.UseVisualStyleBackColor = true;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.ForeColor = System.Drawing.Color.White;
            this.lblPassword.Location = new System.Drawing.Point(10, 53);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(56, 13);
            this.lblPassword.TabIndex = 4;
            this.lblPassword.Text = "Password:";
            // 
            // txtPassword
            // 
            this.txtPassword.BackColor = System.Drawing.Color.DimGray;
            this.txtPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPassword.ForeColor = System.Drawing.Color.White;
            this.txtPassword.Location = new System.Drawing.Point(72, 50);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(210, 20);
            this.txtPassword.TabIndex = 2;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // lblUsername
            // 
            this.lblUsername.AutoSize = true;
            this.lblUsername.ForeColor = System.Drawing.Color.White;
            this.lblUsername.Location = new System.Drawing.Point(10, 26);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(58, 13);
            this.lblUsername.TabIndex = 2;
            this.lblUsername.Text = "Username:";
            // 
            // txtUsername
            // 
            this.txtUsername.BackColor = System.Drawing.Color.DimGray;
            this.txtUsername.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUsername.ForeColor = System.Drawing.Color.White;
            this.txtUsername.Location = new System.Drawing.Point(72, 23);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(210, 20);
            this.txtUsername.TabIndex = 1;
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.btnSaveSettings;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(315, 376);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gbExtra);
            this.Controls.Add(this.btnSaveSettings);
            this.Controls.Add(this.gbHotkey);
            this.Controls.Add(this.gbLogin);
            this.Controls.Add(this.picLogo);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::DesktopTweet.Properties.Resources.logo;
            this.Name = "SettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Settings - DesktopTweet";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.gbExtra.ResumeLayout(false);
            this.gbExtra.PerformLayout();
            this.gbHotkey.ResumeLayout(false);
            this.gbHotkey.PerformLayout();
            this.gbLogin.ResumeLayout(false);
            this.gbLogin.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox picLogo;
        private BorderGroupBox gbLogin;
        private System.Windows.Forms.CheckBox chkRemember;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.TextBox txtUsername;
        private BorderGroupBox gbHotkey;
        private System.Windows.Forms.Label lblHotkey;
        private BorderGroupBox gbExtra;
        private System.Windows.Forms.CheckBox chkWindowsStartup;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSaveSettings;
        private System.Windows.Forms.CheckBox chkShowSuccess;
        private System.Windows.Forms.CheckBox chkUpdatesCheck;
        private System.Windows.Forms.Label lblCommand;
        private HotKeyTextBox txtHotkey;
        private System.Windows.Forms.ComboBox cmbHotkeys;
        private System.Windows.Forms.CheckBox chkDoPrintScreen;
    }
}

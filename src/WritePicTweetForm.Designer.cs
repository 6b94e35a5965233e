namespace DesktopTweet
{
    partial class WritePicTweetForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.PictureBox picThumbnail;
        private System.Windows.Forms.TextBox txtTweet;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblWrite;
        private System.Windows.Forms.Label lblLengthNote;
        private System.Windows.Forms.Label lblPost;
        private System.Windows.Forms.ComboBox cmbUploadServices;
        private System.Windows.Forms.Label lblCharCount;
        private System.Windows.Forms.Label lblService;
        private System.Windows.Forms.Button btnCopyImage;
        private System.Windows.Forms.Button btnSaveImg;
        private System.Windows.Forms.CheckBox chkPostToTwitter;
        private System.Windows.Forms.Label lblPostToTwitter;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.picThumbnail = new System.Windows.Forms.PictureBox();
            this.txtTweet = new System.Windows.Forms.TextBox();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblWrite = new System.Windows.Forms.Label();
            this.lblLengthNote = new System.Windows.Forms.Label();
            this.lblPost = new System.Windows.Forms.Label();
            this.cmbUploadServices = new System.Windows.Forms.ComboBox();
            this.lblCharCount = new System.Windows.Forms.Label();
            this.lblService = new System.Windows.Forms.Label();
            this.btnCopyImage = new System.Windows.Forms.Button();
            this.btnSaveImg = new System.Windows.Forms.Button();
            this.chkPostToTwitter = new System.Windows.Forms.CheckBox();
            this.lblPostToTwitter = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picThumbnail)).BeginInit();
            this.SuspendLayout();
            // 
            // picLogo
            // 
            this.picLogo.Image = global::DesktopTweet.Properties.Resources.form_header_dt;
            this.picLogo.InitialImage = null;
            this.picLogo.Location = new System.Drawing.Point(0, 0);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(611, 42);
            this.picLogo.TabIndex = 5;
            this.picLogo.TabStop = false;
            // 
            // picThumbnail
            // 
            this.picThumbnail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picThumbnail.Location = new System.Drawing.Point(15, 57);
            this.picThumbnail.Name = "picThumbnail";
            this.picThumbnail.Size = new System.Drawing.Size(203, 151);
            this.picThumbnail.TabIndex = 6;
            this.picThumbnail.TabStop = false;
            // 
            // txtTweet
            // 
            this.txtTweet.BackColor = System.Drawing.Color.DimGray;
            this.txtTweet.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTweet.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTweet.ForeColor = System.Drawing.Color.White;
            this.txtTweet.Location = new System.Drawing.Point(234, 103);
            this.txtTweet.Multiline = true;
            this.txtTweet.Name = "txtTweet";
            this.txtTweet.Size = new System.Drawing.Size(363, 86);
            this.txtTweet.TabIndex = 7;
            this.txtTweet.TextChanged += new System.EventHandler(this.txtTweet_TextChanged);
            // 
            // btnSubmit
            // 
            this.btnSubmit.BackColor = System.Drawing.Color.DimGray;
            this.btnSubmit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSubmit.ForeColor = System.Drawing.Color.White;
            this.btnSubmit.Location = new System.Drawing.Point(507, 211);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(90, 25);
            this.btnSubmit.TabIndex = 8;
            this.btnSubmit.Text = "&Submit!";
            this.btnSubmit.UseVisualStyleBackColor = false;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.DimGray;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(439, 211);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(64, 25);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblWrite
            // 
            this.lblWrite.AutoSize = true;
            this.lblWrite.Location = new System.Drawing.Point(232, 87);
            this.lblWrite.Name = "lblWrite";
            this.lblWrite.Size = new System.Drawing.Size(308, 13);
            this.lblWrite.TabIndex = 10;
            this.lblWrite.Text = "Please write the tweet/caption that will accompany your picture:";
            // 
            // lblLengthNote
            // 
            this.lblLengthNote.AutoSize = true;
            this.lblLengthNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLengthNote.ForeColor = System.Drawing.Color.Gray;
            this.lblLengthNote.Location = new System.Drawing.Point(233, 191);
            this.lblLengthNote.Name = "lblLengthNote";
            this.lblLengthNote.Size = new System.Drawing.Size(319, 12);
            this.lblLengthNote.TabIndex = 11;
            this.lblLengthNote.Text = "(NB: More than 140 characters is allowed, but the tweet may end up clipped.)";
            // 
            // lblPost
            // 
            this.lblPost.AutoSize = true;
            this.lblPost.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPost.ForeColor = System.Drawing.Color.White;
            this.lblPost.Location = new System.Drawing.Point(230, 56);
            this.lblPost.Name = "lblPost";
            this.lblPost.Size = new System.Drawing.Size(342, 24);
            this.lblPost.TabIndex = 14;
            this.lblPost.Text = "Upload Snapshot to Twitter Service!";
            // 
            // cmbUploadServices
            // 
            this.cmbUploadServices.BackColor = System.Drawing.Color.DimGray;
            this.cmbUploadServices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUploadServices.ForeColor = System.Drawing.Color.White;
            this.cmbUploadServices.FormattingEnabled = true;
            this.cmbUploadServices.Location = new System.Drawing.Point(275, 213);
            this.cmbUploadServices.Name = "cmbUploadServices";
            this.cmbUploadServices.Size = new System.Drawing.Size(89, 21);
            this.cmbUploadServices.TabIndex = 15;
            // 
            // lblCharCount
            // 
            this.lblCharCount.Location = new System.Drawing.Point(566, 192);
            this.lblCharCount.Name = "lblCharCount";
            this.lblCharCount.Size = new System.Drawing.Size(31, 13);
            this.lblCharCount.TabIndex = 16;
            this.lblCharCount.Text = "0";
            this.lblCharCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblService
            // 
            this.lblService.AutoSize = true;
            this.lblService.Location = new System.Drawing.Point(230, 217);
            this.lblService.Name = "lblService";
            this.lblService.Size = new System.Drawing.Size(46, 13);
            this.lblService.TabIndex = 17;
            this.lblService.Text = "Service:";
            // 
            // btnCopyImage
            // 
            this.btnCopyImage.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCopyImage.ForeColor = System.Drawing.Color.Black;
            this.btnCopyImage.Location = new System.Drawing.Point(15, 214);
            this.btnCopyImage.Name = "btnCopyImage";
            this.btnCopyImage.Size = new System.Drawing.Size(98, 21);
            this.btnCopyImage.TabIndex = 18;
            this.btnCopyImage.Text = "&Copy!";
            this.btnCopyImage.UseVisualStyleBackColor = false;
            this.btnCopyImage.Click += new System.EventHandler(this.btnCopyImage_Click);
            // 
            // btnSaveImg
            // 
            this.btnSaveImg.BackColor = System.Drawing.Color.DimGray;
            this.btnSaveImg.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSaveImg.ForeColor = System.Drawing.Color.White;
            this.btnSaveImg.Location = new System.Drawing.Point(119, 214);
            this.btnSaveImg.Name = "btnSaveImg";
            this.btnSaveImg.Size = new System.Drawing.Size(99, 21);
            this.btnSaveImg.TabIndex = 19;
            this.btnSaveImg.Text = "&Save!";
            this.btnSaveImg.UseVisualStyleBackColor = false;
            this.btnSaveImg.Click += new System.EventHandler(this.btnSaveImg_Click);
            // 
            // chkPostToTwitter
            // 
            this.chkPostToTwitter.AutoSize = true;
            this.chkPostToTwitter.Location = new System.Drawing.Point(371, 216);
            this.chkPostToTwitter.Name = "chkPostToTwitter";
            this.chkPostToTwitter.Size = new System.Drawing.Size(15, 14);
            this.chkPostToTwitter.TabIndex = 20;
            this.chkPostToTwitter.UseVisualStyleBackColor = true;
            // 
            // lblPostToTwitter
            // 
            this.lblPostToTwitter.AutoSize = true;
            this.lblPostToTwitter.Location = new System.Drawing.Point(387, 210);
            this.lblPostToTwitter.Name = "lblPostToTwitter";
            this.lblPostToTwitter.Size = new System.Drawing.Size(43, 26);
            this.lblPostToTwitter.TabIndex = 21;
            this.lblPostToTwitter.Text = "Post on\r\nTwitter";
            // 
            // WritePicTweetForm
            // 
            this.AcceptButton = this.btnSubmit;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(609, 243);
            this.Controls.Add(this.lblPostToTwitter);
            this.Controls.Add(this.chkPostToTwitter);
            this.Controls.Add(this.btnSaveImg);
            this.Controls.Add(this.btnCopyImage);
            this.Controls.Add(this.lblService);
            this.Controls.Add(this.lblCharCount);
            this.Controls.Add(this.cmbUploadServices);
            this.Controls.Add(this.lblPost);
            this.Controls.Add(this.lblLengthNote);
            this.Controls.Add(this.lblWrite);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.txtTweet);
            this.Controls.Add(this.picThumbnail);
            this.Controls.Add(this.picLogo);
            this.ForeColor = System.Drawing.Color.White;
            this.Icon = global::DesktopTweet.Properties.Resources.logo;
            this.Name = "WritePicTweetForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Write Picture Tweet - DesktopTweet";
            this.Load += new System.EventHandler(this.WritePicTweetForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WritePicTweetForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WritePicTweetForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picThumbnail)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

/*
 * Builds a fixed-size dialog of static labels in two bordered group boxes, one with version and
 * site details and one with screenshot instructions. InitializeComponent, run from the
 * constructor, creates and lays out every control and wires three handlers. The button, also the
 * form's AcceptButton so Enter fires it, closes and disposes the form, and each link label starts
 * a process on a web address.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace DesktopTweet
{
    /// <summary>
    /// Displays Information from this particular version, 
    /// also documents instructions
    /// </summary>
    class AboutForm : Form
    {
        #region Fields
        private IContainer components;
        private Button btnOkay;
        private PictureBox picHeader;
        private BorderGroupBox boxHowTo;
        private BorderGroupBox boxAbout;
        private Label lblWebsite;
        private Label lblVersion;
        private Label lblReleased;
        private Label lblCopyright;
        private LinkLabel lnkDT;
        private Label lblToTakeTitle;
        private Label lblToTake;
        private Label lblScreenshotKeysTitle;
        private Label lblScreenshotKeys;
        private LinkLabel lnkTimTwitter;
        #endregion
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it can be null here, and the check
            // keeps Dispose from failing then.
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
            this.btnOkay = new System.Windows.Forms.Button();
            this.picHeader = new System.Windows.Forms.PictureBox();
            this.boxHowTo = new BorderGroupBox();
            this.lblScreenshotKeysTitle = new System.Windows.Forms.Label();
            this.lblScreenshotKeys = new System.Windows.Forms.Label();
            this.lblToTake = new System.Windows.Forms.Label();
            this.lblToTakeTitle = new System.Windows.Forms.Label();
            this.boxAbout = new BorderGroupBox();
            this.lnkDT = new System.Windows.Forms.LinkLabel();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.lblReleased = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblWebsite = new System.Windows.Forms.Label();
            this.lnkTimTwitter = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.picHeader)).BeginInit();
            this.boxHowTo.SuspendLayout();
            this.boxAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOkay
            // 
            this.btnOkay.Location = new System.Drawing.Point(8, 215);
            this.btnOkay.Name = "btnOkay";
            this.btnOkay.Size = new System.Drawing.Size(478, 27);
            this.btnOkay.TabIndex = 2;
            this.btnOkay.Text = "Okay!";
            this.btnOkay.UseVisualStyleBackColor = true;
            this.btnOkay.Click += new System.EventHandler(this.btnOkay_Click);
            // 
            // picHeader
            // 
            this.picHeader.Image = global::DesktopTweet.Properties.Resources.form_header_dt;
            this.picHeader.Location = new System.Drawing.Point(0, 0);
            this.picHeader.Name = "picHeader";
            this.picHeader.Size = new System.Drawing.Size(495, 42);
            this.picHeader.TabIndex = 3;
            this.picHeader.TabStop = false;
            // 
            // boxHowTo
            // 
            this.boxHowTo.BorderColor = global::System.Drawing.Color.DimGray;
            this.boxHowTo.Controls.Add(this.lblScreenshotKeysTitle);
            this.boxHowTo.Controls.Add(this.lblScreenshotKeys);
            this.boxHowTo.Controls.Add(this.lblToTake);
            this.boxHowTo.Controls.Add(this.lblToTakeTitle);
            this.boxHowTo.ForeColor = global::System.Drawing.Color.White;
            this.boxHowTo.Location = new System.Drawing.Point(251, 52);
            this.boxHowTo.Name = "boxHowTo";
            this.boxHowTo.Size = new System.Drawing.Size(235, 155);
            this.boxHowTo.TabIndex = 5;
            this.boxHowTo.TabStop = false;
            this.boxHowTo.Text = "How to use DesktopTweet";
            // 
            // lblScreenshotKeysTitle
            // 
            this.lblScreenshotKeysTitle.AutoSize = true;
            this.lblScreenshotKeysTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblScreenshotKeysTitle.Location = new System.Drawing.Point(7, 81);
            this.lblScreenshotKeysTitle.Name = "lblScreenshotKeysTitle";
            this.lblScreenshotKeysTitle.Size = new System.Drawing.Size(156, 13);
            this.lblScreenshotKeysTitle.TabIndex = 3;
            this.lblScreenshotKeysTitle.Text = "Take Picture Box HotKeys";
            // 
            // lblScreenshotKeys
            // 
            this.lblScreenshotKeys.AutoSize = true;
            this.lblScreenshotKeys.Location = new System.Drawing.Point(10, 94);
            this.lblScreenshotKeys.Name = "lblScreenshotKeys";
            this.lblScreenshotKeys.Size = new System.Drawing.Size(202, 52);
            this.lblScreenshotKeys.TabIndex = 2;
            this.lblScreenshotKeys.Text = "Arrow Keys:            Move box by 1 pixel.\r\nCtrl+Arrow:              Resize box by" +
    " 1 pixel.\r\nEscape:                  Cancel Picture.\r\nDbl Click/Enter:      T" +
    "ake Picture.";
            // 
            // lblToTake
            // 
            this.lblToTake.AutoSize = true;
            this.lblToTake.Location = new System.Drawing.Point(10, 31);
            this.lblToTake.Name = "lblToTake";
            this.lblToTake.Size = new System.Drawing.Size(212, 39);
            this.lblToTake.TabIndex = 1;
            this.lblToTake.Text = "-Choose \"Tweet Picture\" option from menu.\r\n-Double-click DT Icon in the SystemTr" +
    "ay.\r\n-Press the pre-set hotkey sequence.";
            // 
            // lblToTakeTitle
            // 
            this.lblToTakeTitle.AutoSize = true;
            this.lblToTakeTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblToTakeTitle.Location = new System.Drawing.Point(7, 18);
            this.lblToTakeTitle.Name = "lblToTakeTitle";
            this.lblToTakeTitle.Size = new System.Drawing.Size(134, 13);
            this.lblToTakeTitle.TabIndex = 0;
            this.lblToTakeTitle.Text = "To Take a Screenshot";
            // 
            // boxAbout
            // 
            this.boxAbout.BorderColor = global::System.Drawing.Color.DimGray;
            this.boxAbout.Controls.Add(this.lnkTimTwitter);
            this.boxAbout.Controls.Add(this.lnkDT);
            this.boxAbout.Controls.Add(this.lblCopyright);
            this.boxAbout.Controls.Add(this.lblReleased);
            this.boxAbout.Controls.Add(this.lblVersion);
            this.boxAbout.Controls.Add(this.lblWebsite);
            this.boxAbout.ForeColor = global::System.Drawing.Color.White;
            this.boxAbout.Location = new System.Drawing.Point(8, 52);
            this.boxAbout.Name = "boxAbout";
            this.boxAbout.Size = new System.Drawing.Size(235, 155);
            this.boxAbout.TabIndex = 4;
            this.boxAbout.TabStop = false;
            this.boxAbout.Text = "About DesktopTweet";
            // 
            // lnkDT
            // 
            this.lnkDT.AutoSize = true;
            this.lnkDT.LinkColor = global::System.Drawing.Color.White;
            this.lnkDT.Location = new System.Drawing.Point(67, 62);
            this.lnkDT.Name = "lnkDT";
            this.lnkDT.Size = new System.Drawing.Size(157, 13);
            this.lnkDT.TabIndex = 18;
            this.lnkDT.TabStop = true;
            this.lnkDT.Text = "http://www.desktoptweet.example/";
            this.lnkDT.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkDT_LinkClicked);
            // 
            // lblCopyright
            // 
            this.lblCopyright.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCopyright.Location = new System.Drawing.Point(6, 84);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(220, 62);
            this.lblCopyright.TabIndex = 16;
            this.lblCopyright.Text = "DesktopTweet © 2009-2010\r\nNot to be decompiled or reverse engineered without expr" +
    "ess written permission. All rights reserved.";
            // 
            // lblReleased
            // 
            this.lblReleased.AutoSize = true;
            this.lblReleased.Location = new System.Drawing.Point(8, 43);
            this.lblReleased.Name = "lblReleased";
            this.lblReleased.Size = new System.Drawing.Size(157, 13);
            this.lblReleased.TabIndex = 15;
            this.lblReleased.Text = "Developer:  Alex \'AX\' Sample";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(8, 23);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(78, 13);
            this.lblVersion.TabIndex = 14;
            this.lblVersion.Text = "Version:      1.0";
            // 
            // lblWebsite
            // 
            this.lblWebsite.AutoSize = true;
            this.lblWebsite.Location = new System.Drawing.Point(7, 62);
            this.lblWebsite.Name = "lblWebsite";
            this.lblWebsite.Size = new System.Drawing.Size(49, 13);
            this.lblWebsite.TabIndex = 13;
            this.lblWebsite.Text = "Website:";
            // 
            // lnkTimTwitter
            // 
            this.lnkTimTwitter.AutoSize = true;
            this.lnkTimTwitter.LinkColor = global::System.Drawing.Color.White;
            this.lnkTimTwitter.Location = new System.Drawing.Point(163, 43);
            this.lnkTimTwitter.Name = "lnkTimTwitter";
            this.lnkTimTwitter.Size = new System.Drawing.Size(66, 13);
            this.lnkTimTwitter.TabIndex = 19;
            this.lnkTimTwitter.TabStop = true;
            this.lnkTimTwitter.Text = "(@AlexSample)";
            this.lnkTimTwitter.VisitedLinkColor = global::System.Drawing.Color.White;
            this.lnkTimTwitter.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkTimTwitter_LinkClicked);
            // 
            // AboutForm
            // 
            this.AcceptButton = this.btnOkay;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = global::System.Drawing.Color.FromArgb(64, 64, 64);
            this.ClientSize = new System.Drawing.Size(495, 249);
            this.Controls.Add(this.boxHowTo);
            this.Controls.Add(this.boxAbout);
            this.Controls.Add(this.picHeader);
            this.Controls.Add(this.btnOkay);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::DesktopTweet.Properties.Resources.logo;
            this.MaximizeBox = false;
            this.Name = "AboutForm";
            this.Padding = new System.Windows.Forms.Padding(9);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About - DesktopTweet";
            ((System.ComponentModel.ISupportInitialize)(this.picHeader)).EndInit();
            this.boxHowTo.ResumeLayout(false);
            this.boxHowTo.PerformLayout();
            this.boxAbout.ResumeLayout(false);
            this.boxAbout.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion



        #region Constructor
        /// <summary>
        /// Intiail the form.
        /// </summary>
        public AboutForm()
        {
            // Every control field stays null until this runs, and the click handlers read those
            // fields.
            InitializeComponent();
        }
        #endregion

        #region Button Events
        /// <summary>
        /// Close this form a bit faster
        /// </summary>
        /// <param name="sender">The object that is received.</param>
        /// <param name="e">The event received off of the object.</param>
        private void btnOkay_Click(object sender, EventArgs e)
        {
            // Close and then Dispose free the form's controls, so this instance cannot be shown
            // again and callers need a new AboutForm each time.
            Close();
            Dispose();
        }
        #endregion

        #region Link Label Events
        private void lnkDT_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Starts whatever the link's visible text holds, so changing that text also changes
            // the address opened.
            System.Diagnostics.Process.Start(lnkDT.Text);
        }

        private void lnkTimTwitter_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Unlike the other link, this address is fixed here and not taken from the label text.
            System.Diagnostics.Process.Start("http://www.twitter.com/AlexSample");
        }
        #endregion
    }
}

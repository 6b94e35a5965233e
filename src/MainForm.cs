/*
 * Runs as a hidden window behind a system tray icon, letting the user grab a picture, write a
 * message for it and upload it. The picture can be a screen region, the primary screen, the active
 * window or an image file. Tray menu clicks, global hotkeys arriving through WndProc and events
 * raised by child forms all lead into SetScreenshotState and ToggleScreenshotState, which keep
 * _currentState, the tray icon and the visible menu items in step. A picture is kept in
 * _screenshot and re-encoded as PNG into _imgStream, which the tweet form's submit hands to a
 * TweetPicUploader. Upload and update-check callbacks re-enter through Invoke when called off the
 * UI thread, and EndUpload releases the uploader, image and stream together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DesktopTweet.Properties;

namespace DesktopTweet
{
    public class MainForm : Form
    {
        /// <summary>
        /// These values are stored as the ID of each configured hotkey sequence in the constructor
        /// and are matched against m.WParam in WndProc, so the two uses must stay equal for a
        /// hotkey press to reach its case.
        /// </summary>
        public enum HotkeyID
        {
            ScreenRegion = 0x0001,
            ScreenFull = 0x0002,
            FromFile = 0x0003,
            WriteTweet = 0x0004,
        };

        /// <summary>
        /// A capture normally moves from Idle to TakingPicture, then WritingTweet, then PostingPic,
        /// and ends in Idle or UploadError; only SetScreenshotState writes the current value.
        /// </summary>
        private enum TakeScreenshotState
        { 
            Idle, TakingPicture, WritingTweet,
            PostingPic, PostingTweet, UploadError
        };


        #region Member Variables

        /// <summary>
        /// Compared against the length of the PNG-encoded stream in TakeScreenshot and
        /// SetSnapshotFromFile, not against the size of the bitmap in memory.
        /// </summary>
        int _maxFileSize= 4194304;              // This is in BYTES, so 4194304 => 4,194,304 Bytes => 4,096 KB => 4MB

        // Objects in order of creation
        HotKey _snapRegionHotKey;
        HotKey _snapFullscreenHotKey;
        HotKey _snapFileHotKey;
        /// <summary>
        /// Created only through OnSettingsHotKeyChanged, and its WndProc case takes no action.
        /// </summary>
        HotKey _writeTweetHotKey;
        /// <summary>
        /// The two print-screen hotkeys use the fixed IDs -2 and -1, outside HotkeyID, and are
        /// registered with the printScreen flag, so WndProc has separate cases for them.
        /// </summary>
        HotKey _printScreenHotKey;
        HotKey _altPrintScreenHotKey;

        /// <summary>
        /// Non-null from submit until EndUpload runs, including while waiting in UploadError for a
        /// retry; EndProgram uses this to warn before exiting.
        /// </summary>
        TweetPicUploader _tpu = null;           // Single uploader object for program
        UpdateChecker _uc = null;
        
        /// <summary>
        /// Current picture from a capture or a file; TakeScreenshot disposes the previous one
        /// before replacing it, and EndUpload disposes it when a flow ends.
        /// </summary>
        Image _screenshot = null;
        /// <summary>
        /// PNG-encoded copy of _screenshot; its length decides the size limit, and it is the data
        /// handed to the uploader.
        /// </summary>
        MemoryStream _imgStream = null;

        /// <summary>
        /// Decides which tray menu items are shown and whether hotkeys and menu actions may start a
        /// new capture.
        /// </summary>
        TakeScreenshotState _currentState = TakeScreenshotState.Idle;

        LoginForm _lf = null;                   // Single instance login dialog
        SettingsForm _sf = null;                // Single instance settings dialog
        ScreenCaptureForm _scf = null;          // Single instance of screenshot form
        FirstTimeForm _ftf = null;              // Single instance of first time boot form
        WritePicTweetForm _wptf = null;         // Single instance of picture tweet writer form
        AlertPopupForm _apf = null;             // Single instance of the alert popup form
        AboutForm _af = null;                   // Single instance of the about form

        #endregion

        #region System Tray Context UI Elements

        private System.Windows.Forms.NotifyIcon niSysTray;
        private System.Windows.Forms.ContextMenuStrip cntxtmenSysTray;

        // Context Menu Options
        private System.Windows.Forms.ToolStripMenuItem strpTweetPic;
        private System.Windows.Forms.ToolStripSeparator strpSep1;
        private System.Windows.Forms.ToolStripMenuItem strpSettings;
        private System.Windows.Forms.ToolStripMenuItem strpAbout;
        private System.Windows.Forms.ToolStripSeparator strpSep2;
        private System.Windows.Forms.ToolStripMenuItem strpExit;


        // Context Menu for Tweet Pic
        private System.Windows.Forms.ContextMenuStrip cntxtPicMenu;

        // Context Menu Options for Tweet Pic
        private System.Windows.Forms.ToolStripMenuItem strpSnapRegion;
        private System.Windows.Forms.ToolStripMenuItem strpFullScreen;
        private System.Windows.Forms.ToolStripMenuItem strpFromFile;
        private System.Windows.Forms.ToolStripMenuItem cntxtCancel;
        private System.Windows.Forms.ToolStripMenuItem strpRetryUpload;
        private System.Windows.Forms.ToolStripMenuItem strpSavePicture;
        
        #endregion

        #region Components

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        /// <summary>
        /// Builds the tray icon and its two menus; Tweet Picture opens the submenu of capture
        /// sources, while Retry Upload, Save Picture and Cancel start hidden until
        /// SetScreenshotState shows them. The form itself starts minimized and out of the taskbar.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.niSysTray = new System.Windows.Forms.NotifyIcon(this.components);
            this.cntxtmenSysTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.strpTweetPic = new System.Windows.Forms.ToolStripMenuItem();
            this.cntxtPicMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.strpSnapRegion = new System.Windows.Forms.ToolStripMenuItem();
            this.strpFullScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.strpFromFile = new System.Windows.Forms.ToolStripMenuItem();
            this.strpRetryUpload = new System.Windows.Forms.ToolStripMenuItem();
            this.strpSavePicture = new System.Windows.Forms.ToolStripMenuItem();
            this.cntxtCancel = new System.Windows.Forms.ToolStripMenuItem();
            this.strpSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.strpSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.strpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.strpSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.strpExit = new System.Windows.Forms.ToolStripMenuItem();
            this.cntxtmenSysTray.SuspendLayout();
            this.cntxtPicMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // niSysTray
            // 
            this.niSysTray.ContextMenuStrip = this.cntxtmenSysTray;
            this.niSysTray.Icon = Resources.systray_default;
            this.niSysTray.Text = "DesktopTweet";
            this.niSysTray.Visible = true;
            this.niSysTray.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.niSysTray_MouseDoubleClick);
            // 
            // cntxtmenSysTray
            // 
            this.cntxtmenSysTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.strpTweetPic,
            this.strpRetryUpload,
            this.strpSavePicture,
            this.cntxtCancel,
            this.strpSep1,
            this.strpSettings,
            this.strpAbout,
            this.strpSep2,
            this.strpExit});
            this.cntxtmenSysTray.Name = "cntxtmenSysTray";
            this.cntxtmenSysTray.Size = new System.Drawing.Size(156, 192);
            // 
            // strpTweetPic
            // 
            this.strpTweetPic.DropDown = this.cntxtPicMenu;
            this.strpTweetPic.Name = "strpTweetPic";
            this.strpTweetPic.Size = new System.Drawing.Size(155, 22);
            this.strpTweetPic.Text = "Tweet &Picture...";
            // 
            // cntxtPicMenu
            // 
            this.cntxtPicMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.strpSnapRegion,
            this.strpFullScreen,
            this.strpFromFile});
            this.cntxtPicMenu.Name = "cntxtPicMenu";
            this.cntxtPicMenu.OwnerItem = this.strpTweetPic;
            this.cntxtPicMenu.Size = new System.Drawing.Size(179, 92);
            // 
            // strpSnapRegion
            // 
            this.strpSnapRegion.Name = "strpSnapRegion";
            this.strpSnapRegion.Size = new System.Drawing.Size(178, 22);
            this.strpSnapRegion.Text = "Snap &Screen Region";
            this.strpSnapRegion.Click += new System.EventHandler(this.strpSnapRegion_Click);
            // 
            // strpFullScreen
            // 
            this.strpFullScreen.Name = "strpFullScreen";
            this.strpFullScreen.Size = new System.Drawing.Size(178, 22);
            this.strpFullScreen.Text = "Snap F&ull Screen";
            this.strpFullScreen.Click += new System.EventHandler(this.strpFullScreen_Click);
            // 
            // strpFromFile
            // 
            this.strpFromFile.Name = "strpFromFile";
            this.strpFromFile.Size = new System.Drawing.Size(178, 22);
            this.strpFromFile.Text = "Snap From &File";
            this.strpFromFile.Click += new System.EventHandler(this.strpFromFile_Click);
            // 
            // strpRetryUpload
            // 
            this.strpRetryUpload.Name = "strpRetryUpload";
            this.strpRetryUpload.Size = new System.Drawing.Size(155, 22);
            this.strpRetryUpload.Text = "&Retry Upload";
            this.strpRetryUpload.Visible = false;
            this.strpRetryUpload.Click += new System.EventHandler(this.strpRetryUpload_Click);
            // 
            // strpSavePicture
            // 
            this.strpSavePicture.Name = "strpSavePicture";
            this.strpSavePicture.Size = new System.Drawing.Size(155, 22);
            this.strpSavePicture.Text = "Save &Picture";
            this.strpSavePicture.Visible = false;
            this.strpSavePicture.Click += new System.EventHandler(this.strpSavePicture_Click);
            // 
            // cntxtCancel
            // 
            this.cntxtCancel.Name = "cntxtCancel";
            this.cntxtCancel.Size = new System.Drawing.Size(155, 22);
            this.cntxtCancel.Text = "Cancel...";
            this.cntxtCancel.Visible = false;
            this.cntxtCancel.Click += new System.EventHandler(this.cntxtCancel_Click);
            // 
            // strpSep1
            // 
            this.strpSep1.Name = "strpSep1";
            this.strpSep1.Size = new System.Drawing.Size(152, 6);
            // 
            // strpSettings
            // 
            this.strpSettings.Name = "strpSettings";
            this.strpSettings.Size = new System.Drawing.Size(155, 22);
            this.strpSettings.Text = "S&ettings";
            this.strpSettings.Click += new System.EventHandler(this.strpSettings_Click);
            // 
            // strpAbout
            // 
            this.strpAbout.Name = "strpAbout";
            this.strpAbout.Size = new System.Drawing.Size(155, 22);
            this.strpAbout.Text = "&About...";
            this.strpAbout.Click += new System.EventHandler(this.strpAbout_Click);
            // 
            // strpSep2
            // 
            this.strpSep2.Name = "strpSep2";
            this.strpSep2.Size = new System.Drawing.Size(152, 6);
            // 
            // strpExit
            // 
            this.strpExit.Name = "strpExit";
            this.strpExit.Size = new System.Drawing.Size(155, 22);
            this.strpExit.Text = "E&xit";
            this.strpExit.Click += new System.EventHandler(this.strpExit_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(313, 138);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "DesktopTweetMainForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.cntxtmenSysTray.ResumeLayout(false);
            this.cntxtPicMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region MainForm Constructor and Destructor

        /// <summary>
        /// Settings must be loaded before any hotkey is registered, because the key sequences come
        /// from Config.AppSettings. After that the constructor prompts for a login when details are
        /// missing, may start an update check, and shows the first-run form.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();


            // Load and apply settings
            Config.LoadSettings();

            // Declare this in order to write less as the function goes along
            Settings s = Config.AppSettings;

            // Overwrites whatever ID was loaded with the HotkeyID value, so WndProc and
            // OnSettingsHotKeyChanged can identify the hotkey whatever the saved settings hold.
            s.Hotkeys.ScreenRegionHotkey.ID = (int)HotkeyID.ScreenRegion;
            RegisterHotKey(s.Hotkeys.ScreenRegionHotkey, ref _snapRegionHotKey, false);

            s.Hotkeys.ScreenFullHotkey.ID = (int)HotkeyID.ScreenFull;
            RegisterHotKey(s.Hotkeys.ScreenFullHotkey, ref _snapFullscreenHotKey, false);

            s.Hotkeys.FromFileHotkey.ID = (int)HotkeyID.FromFile;
            RegisterHotKey(s.Hotkeys.FromFileHotkey, ref _snapFileHotKey, false);
            
            if (s.ExtraSettings.DoPrintScreen)
            {
                // -2 stands for PrintScreen alone and -1 for Alt+PrintScreen; WndProc treats the
                // first as a full-screen capture and the second as a capture of the active window.
                RegisterHotKey(new HotKeySequence(-2, Keys.None, Keys.Snapshot), ref _printScreenHotKey, true);
                RegisterHotKey(new HotKeySequence(-1, Keys.Alt, Keys.Snapshot), ref _altPrintScreenHotKey, true);
            }

            // The dialog's result is not checked here; SetScreenshotState checks IsLoginReady
            // again before every capture, so a skipped login is caught there.
            if (s.Login.UserName.Length == 0 || s.Login.Password.Length == 0)
            {
                _lf = new LoginForm();
                _lf.ShowDialog();
            }

            strpTweetPic.Enabled = true;

            // Check for new version

            if (s.ExtraSettings.DoUpdateCheck)
            {
                // Seconds since 1970 measured from local time, the same basis
                // OnUpdateCheckComplete uses to store NextUpdateTime, so the comparison works in
                // consistent units.
                Int64 curTime = (Int64)(DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;

                if (curTime > s.InternalData.NextUpdateTime)
                {
                    // The result arrives through UpdateCheckResultsEvent, whose handler switches
                    // to the UI thread with Invoke when needed.
                    _uc = new UpdateChecker(Config.FirstTime);
                    _uc.UpdateCheckResultsEvent += OnUpdateCheckComplete;
                    _uc.CheckForNewVersion();
                }
            }

            if (Config.FirstTime == true)
            {
                _ftf = new FirstTimeForm();
                _ftf.Show();
            }
        }

        /// <summary>
        /// Unregisters each hotkey object that was created; hotkeys whose key was None were never
        /// created and stay null.
        /// </summary>
        ~MainForm()
        {
            if (_snapRegionHotKey != null)
                _snapRegionHotKey.Unregister();

            if (_snapFullscreenHotKey != null)
                _snapFullscreenHotKey.Unregister();

            if (_snapFileHotKey != null)
                _snapFileHotKey.Unregister();

            if (_writeTweetHotKey != null)
                _writeTweetHotKey.Unregister();

            if (_printScreenHotKey != null)
                _printScreenHotKey.Unregister();

            if (_altPrintScreenHotKey != null)
                _altPrintScreenHotKey.Unregister();

        }

        #endregion

        #region State Change Methods

        /// <summary>
        /// Returns true without registering anything when the sequence has no key, which is how an
        /// unassigned hotkey is skipped. The HotKey object is created once, bound to this window's
        /// handle so WM_HOTKEY reaches WndProc, and later calls register the same object again. A
        /// registration failure is reported in a message box, and false is returned.
        /// </summary>
        bool RegisterHotKey(HotKeySequence sequence, ref HotKey hotkey, bool printScreen)
        {
            if (sequence.Key == Keys.None)
                return true;

            if (hotkey == null)
                hotkey = new HotKey(this.Handle, sequence, printScreen);

            try
            {
                hotkey.Register();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error! HotKey Registration Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }


            return true;
        }

        /// <summary>
        /// Each case updates the tray icon, tooltip and menu items before recording the new state.
        /// The TakingPicture case can return early and leave the state unchanged when no login is
        /// available.
        /// </summary>
        private void SetScreenshotState(TakeScreenshotState newState)
        {
            switch (newState)
            {
                case TakeScreenshotState.TakingPicture:

                    // If not ready to start, show prompt for login
                    if (!Config.AppSettings.Login.IsLoginReady())
                    {
                        _lf = new LoginForm();
                        _lf.ShowDialog();

                        // If still no login, don't upload
                        if (!Config.AppSettings.Login.IsLoginReady())
                        {
                            MessageBox.Show("You must enter your login details before you can post screenshots.", "Error! Not all login info provided", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }

                    // A new capture form is opened only when none is alive, so repeated triggers
                    // do not stack forms, and the state changes to TakingPicture only inside this
                    // branch.
                    if (_scf == null || _scf.IsDisposed)
                    {
                        _scf = new ScreenCaptureForm();
                        _scf.SnapshotEvent += new SnapshotTakenEventHandler(OnScreenshotTaken);
                        _scf.CancelSnapshotEvent += new SnapshotCancelEventHandler(OnScreenshotFormCancel);
                        _scf.Show();

                        strpRetryUpload.Visible = false;
                        strpTweetPic.Visible = false;
                        cntxtCancel.Visible = true;
                        cntxtCancel.Text = "&Cancel Snapshot...";

                        _currentState = TakeScreenshotState.TakingPicture;
                    }
                    break;

                // Always builds a new writing form and depends on _screenshot already being set by
                // TakeScreenshot or SetSnapshotFromFile.
                case TakeScreenshotState.WritingTweet:
                    _wptf = new WritePicTweetForm();

                    _wptf.SetThumbnailImage(_screenshot);
                    _wptf.SubmitTweetEvent +=  new OnSubmitTweet(OnTweetFormSubmit);
                    _wptf.CancelTweetEvent += new OnCancelTweet(OnTweetFormCancel);
                    _wptf.CopyImageToClipboard += new OnCopyImage(OnCopyImageToClipboard);
                    _wptf.SaveImageToDisk += new OnSaveImage(OnSaveImageToDisk);

                    _wptf.Show();

                    strpRetryUpload.Visible = false;
                    strpTweetPic.Visible = false;
                    cntxtCancel.Visible = true;
                    cntxtCancel.Text = "&Cancel Tweet...";

                    _currentState = TakeScreenshotState.WritingTweet;

                    break;

                // Changes only the UI; the upload itself is started by the caller after this
                // returns, in OnTweetFormSubmit, strpRetryUpload_Click or the login retry.
                case TakeScreenshotState.PostingPic:
                    niSysTray.Icon = Resources.systray_upload;
                    niSysTray.Text = "Checking Twitter Login - DesktopTweet";

                    strpRetryUpload.Visible = false;
                    strpTweetPic.Visible = false;
                    cntxtCancel.Visible = true;
                    cntxtCancel.Text = "&Cancel Upload...";

                    _currentState = TakeScreenshotState.PostingPic;
                    break;

                // Shows Retry Upload and Save Picture while keeping _tpu, _screenshot and
                // _imgStream, so a retry can resend the same data.
                case TakeScreenshotState.UploadError:
                    niSysTray.Icon = Resources.systray_fail;
                    niSysTray.Text = "Picture Upload Failed... - DesktopTweet";

                    strpRetryUpload.Visible = true;
                    strpSavePicture.Visible = true;
                    strpTweetPic.Visible = false;
                    cntxtCancel.Visible = true;
                    cntxtCancel.Text = "&Cancel Upload...";

                    _currentState = TakeScreenshotState.UploadError;
                    break;

                // Also hides Save Picture, which only UploadError shows.
                case TakeScreenshotState.Idle:
                default:
                    niSysTray.Icon = Resources.systray_default;
                    niSysTray.Text = "DesktopTweet";

                    strpRetryUpload.Visible = false;
                    strpSavePicture.Visible = false;
                    strpTweetPic.Visible = true;
                    cntxtCancel.Visible = false;

                    _currentState = TakeScreenshotState.Idle;
                    break;
            }
        }

        /// <summary>
        /// From Idle this starts a capture; from any other state it cancels the current flow and
        /// returns to Idle. The confirm flag matters only in PostingPic, since UploadError always
        /// asks before discarding.
        /// </summary>
        private void ToggleScreenshotState(bool confirm)
        {
            switch (_currentState)
            {
                case TakeScreenshotState.TakingPicture:

                    // Kill CaptureScreenForm
                    if (_scf != null && !_scf.IsDisposed)
                    {
                        // Close, Dispose and null in that order, so the next TakingPicture check
                        // finds _scf null and opens a fresh form.
                        _scf.Close();
                        _scf.Dispose();
                        _scf = null;
                    }

                    SetScreenshotState(TakeScreenshotState.Idle);
                    break;

                case TakeScreenshotState.WritingTweet:
                    // Releases the captured image and stream before the writing form that shows
                    // its thumbnail is closed.
                    EndUpload();

                    if (_wptf != null && !_wptf.IsDisposed)
                    {
                        _wptf.Close();
                        _wptf.Dispose();
                        _wptf = null;
                    }

                    SetScreenshotState(TakeScreenshotState.Idle);
                    break;

                case TakeScreenshotState.PostingPic:
                    // Cancel Upload
                    if (confirm && ConfirmCancelTweet() == false)
                        return;

                    EndUpload();

                    SetScreenshotState(TakeScreenshotState.Idle);
                    break;

                case TakeScreenshotState.UploadError:
                    // Kill upload, remove data, Reset state
                    if (ConfirmCancelTweet() == false)
                        return;

                    EndUpload();

                    SetScreenshotState(TakeScreenshotState.Idle);
                    break;

                case TakeScreenshotState.Idle:
                default:
                    // Take Screenshot
                    SetScreenshotState(TakeScreenshotState.TakingPicture);
                    break;
            }
        }

        /// <summary>
        /// An empty region is ignored. The capture form is hidden so it does not appear in the
        /// picture. If the capture fails or the PNG is too large, the capture form is shown again
        /// and the state does not change, so the user can try again.
        /// </summary>
        private void TakeScreenshot(Rectangle region)
        {
            if (region.Width == 0 || region.Height == 0)
                return;

            if (_screenshot != null)
            {
                _screenshot.Dispose();
                _screenshot = null;
            }

            if (_scf != null && _scf.Visible == true)
                _scf.Hide();

            _screenshot = ScreenCapture.CaptureRegion(region.X, region.Y, region.Width, region.Height);

            if (_screenshot == null)
            {
                MessageBox.Show("An error occurred! Please try again!", "Error! Screen Capture Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (_scf != null)
                    _scf.Show();
                return;
            }

            _imgStream = new MemoryStream();
            _screenshot.Save(_imgStream, System.Drawing.Imaging.ImageFormat.Png);

            // For example, a PNG of 5,000,000 bytes exceeds 4,194,304 and is rejected, while a
            // 4,194,304-byte one passes.
            if (_imgStream.Length > _maxFileSize) // 4,096 KB = 4 MB
            {
                MessageBox.Show("The picture you took was too big and/or too detailed! (The resulting PNG image must be under 4MB)\nPlease take a smaller one!", "Error! Screen Capture Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (_scf != null)
                    _scf.Show();
                _imgStream.Dispose();
                return;
            }

            // On success the capture form is disposed and cleared before moving to WritingTweet,
            // so it cannot raise further snapshot events.
            if (_scf != null)
            {
                _scf.Dispose();
                _scf = null;
            }

            SetScreenshotState(TakeScreenshotState.WritingTweet);
        }

        /// <summary>
        /// Cancels the uploader, then disposes the image and stream and clears all three fields;
        /// each step is null-checked, so a second call does nothing.
        /// </summary>
        private void EndUpload()
        {
            if (_tpu != null)
            {
                _tpu.Cancel();
                _tpu = null;
            }

            if (_screenshot != null)
            {
                _screenshot.Dispose();
                _screenshot = null;
            }

            if (_imgStream != null)
            {
                _imgStream.Dispose();
                _imgStream = null;
            }
        }

        /// <summary>
        /// Answering No to the warning leaves the program running with the upload untouched.
        /// Otherwise the upload and any update check are cancelled, and the tray icon is disposed
        /// so it leaves the tray before the application exits.
        /// </summary>
        private void EndProgram()
        {
            if (_tpu != null)
            {
                if (MessageBox.Show("A tweet is still being uploaded! Are you sure you want to exit now?\n(If you do, the picture will be permanently deleted!)",
                    "Warning! Picture still being uploaded!", 
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return;
                }

                _tpu.Cancel();
                _tpu = null;
            }

            if (_uc != null)
                _uc.CancelCheck();

            niSysTray.Dispose();
            Application.Exit();
        }

        /// <summary>
        /// Lets the user pick an image file, checks its extension and loads it as a Bitmap. The
        /// image is then re-encoded as PNG so the uploader always receives PNG data, and it must
        /// pass the same size limit as a screen capture.
        /// </summary>
        private void SetSnapshotFromFile()
        { 
            // Launch dialog
            OpenFileDialog ofg = new OpenFileDialog();
            ofg.Filter = "PNG, JPEG or GIF (*.png, *.jpg, *.gif)|";
            ofg.Title = "Select a picture to upload!";

            // Quit if user aborts
            if (ofg.ShowDialog() != DialogResult.OK)
                return;

            FileInfo fileData = new FileInfo(ofg.FileName);
            // The comparison ignores case, so ".PNG" is accepted, but ".jpeg" is rejected because
            // only the three exact extensions pass.
            if (string.Compare(fileData.Extension, ".jpg", true) != 0 &&
                string.Compare(fileData.Extension, ".gif", true) != 0 &&
                string.Compare(fileData.Extension, ".png", true) != 0)
            {
                MessageBox.Show("The file wasn't a valid picture format! Please try a different file!"
                    , "ERROR: Incorrect file format", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                // Whatever the source format, the stream is filled with PNG data to match the
                // "image/png" type sent in OnTweetFormSubmit.
                _screenshot = new Bitmap(ofg.FileName);
                _imgStream = new MemoryStream();
                _screenshot.Save(_imgStream, System.Drawing.Imaging.ImageFormat.Png);
            }
            catch
            {
                MessageBox.Show("An error occurred trying to read the picture file! Please check it and try again."
                    , "ERROR: Reading file data failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The same PNG size limit as for a screen capture.
            if (_imgStream.Length > _maxFileSize)
            {
                MessageBox.Show("The picture file was too big and/or too detailed! (The resulting PNG image must be under 4MB)\nPlease pick a smaller one!", "Error! Picture File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Discards the loaded bitmap and its stream, and the state stays where it was.
                EndUpload();
                return;
            }

            SetScreenshotState(TakeScreenshotState.WritingTweet);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Returns true only when the user answers Yes.
        /// </summary>
        public static bool ConfirmCancelTweet()
        {
            if (MessageBox.Show("Are you sure you want to cancel?\n(If you do, everything will be permanently deleted!)",
                    "Warning! Are you sure?",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #region Screenshot Event Handlers

        private void OnScreenshotTaken(object sender, SnapshotEventArgs e)
        {
            // Take snapshot then show write tweet form
            TakeScreenshot(e.Region);
        }

        /// <summary>
        /// The state check ignores a cancel that arrives after the flow has already moved past
        /// TakingPicture.
        /// </summary>
        private void OnScreenshotFormCancel(object sender)
        {
            // Nuke the snapshot form, then clear to idle state
            if (_currentState == TakeScreenshotState.TakingPicture)
                ToggleScreenshotState(false);
        }


        #endregion

        /// <summary>
        /// Dispatches on the ID the constructor assigned. A hotkey not yet created goes through
        /// RegisterHotKey; an existing one receives the new sequence through SetNewHotKeys. Unknown
        /// IDs fall through without any action.
        /// </summary>
        private void OnSettingsHotKeyChanged(object sender, HotKeySequence e) 
        {
            // Check which hotkey it is, then cancel/register/set new one
            switch (e.ID)
            {
                case (int)HotkeyID.ScreenRegion:
                    if (_snapRegionHotKey == null) RegisterHotKey(e, ref _snapRegionHotKey, false);
                    else _snapRegionHotKey.SetNewHotKeys(e, true);
                    break;

                case (int)HotkeyID.ScreenFull:
                    if (_snapFullscreenHotKey == null) RegisterHotKey(e, ref _snapFullscreenHotKey, false);
                    else _snapFullscreenHotKey.SetNewHotKeys(e, true);
                    break;

                case (int)HotkeyID.FromFile:
                    if (_snapFileHotKey == null) RegisterHotKey(e, ref _snapFileHotKey, false);
                    else _snapFileHotKey.SetNewHotKeys(e, true);
                    break;

                case (int)HotkeyID.WriteTweet:
                    if (_writeTweetHotKey == null) RegisterHotKey(e, ref _writeTweetHotKey, false);
                    else _writeTweetHotKey.SetNewHotKeys(e, true);
                    break;
            }    
        }

        /// <summary>
        /// Turning the option off unregisters the hotkeys but keeps their objects, so turning it on
        /// again registers the same HotKey instances through RegisterHotKey.
        /// </summary>
        void OnSettingsPrintScreen(object sender, bool doPrintScreen)
        {
            if (doPrintScreen)
            {
                RegisterHotKey(new HotKeySequence(-2, Keys.None, Keys.Snapshot), ref _printScreenHotKey, true);
                RegisterHotKey(new HotKeySequence(-1, Keys.Alt, Keys.Snapshot), ref _altPrintScreenHotKey, true);
            }
            else
            {
                if (_printScreenHotKey != null)
                    _printScreenHotKey.Unregister();

                if (_altPrintScreenHotKey != null)
                    _altPrintScreenHotKey.Unregister();
            }
        }

        /// <summary>
        /// Disposes the writing form and switches to PostingPic. It then builds the upload service
        /// chosen in the form, gives the uploader the login, message, PNG data and callbacks, and
        /// starts the upload.
        /// </summary>
        private void OnTweetFormSubmit(object sender, EventTweetArgs e)
        {
            _wptf.Dispose();
            _wptf = null;

            SetScreenshotState(TakeScreenshotState.PostingPic);
            
            // e.TwitterService selects an entry in TwitterUploadServices.Services. CreateInstance
            // needs a parameterless constructor on that ServiceType, and the cast requires it to
            // derive from TwitterPicUploadService.
            Type serviceType = ((TwitterServiceHandler)TwitterUploadServices.Services[e.TwitterService]).ServiceType; 
            TwitterPicUploadService service = (TwitterPicUploadService)Activator.CreateInstance(serviceType);
            service.UploadAndPostToTwitter = e.PostToTwitter;
            _tpu = new TweetPicUploader(service);
            
            TwitterLogin login = Config.AppSettings.Login;
            _tpu.SetLogin(login.UserName, login.Password);
            _tpu.SetTweet(e.Tweet);

            // Builds a UTC-based name; for example, user name u at 1700000000 seconds gives
            // DesktopTweet_u_1700000000.png.
            TimeSpan curTime = DateTime.UtcNow - new DateTime(1970,1,1);
            string filename = string.Format("DesktopTweet_{0}_{1}.png", login.UserName, (int)curTime.TotalSeconds);

            _tpu.SetPictureData(ref _imgStream, filename, "image/png");

            // These callbacks may run off the UI thread, which both handlers detect with
            // InvokeRequired.
            _tpu.SetEventCallbacks(new EventUploadProgress(OnTweetUploadProgressChanged), 
                                    new EventUploadCompleted(OnTweetUploadCompleted));

            _tpu.SendTweetAndPic();
        }

        private void OnTweetFormCancel(object sender)
        {
            ToggleScreenshotState(true);
        }

        /// <summary>
        /// When called from another thread, Invoke re-runs this method on the UI thread, and the
        /// first call returns without touching the tray icon.
        /// </summary>
        private void OnTweetUploadProgressChanged(object sender, string status)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventUploadProgress(OnTweetUploadProgressChanged), new object[] { sender, status });
                return;
            }

            niSysTray.Text = string.Format("{0} - DesktopTweet", status);
        }

        /// <summary>
        /// A login failure puts the flow in UploadError and reopens the login dialog until the user
        /// either logs in, which restarts the upload, or confirms cancelling. On success the
        /// optional popup shows the picture URL and the flow ends. A timeout keeps the data for a
        /// retry, and any other error discards it.
        /// </summary>
        private void OnTweetUploadCompleted(object sender, EventUploadCompletedArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventUploadCompleted(OnTweetUploadCompleted), new object[] { sender, e });
                return;
            }

            if (e.LoginFailed)
            {
                SetScreenshotState(TakeScreenshotState.UploadError);

                _lf = new LoginForm();
                _lf.SetLoginAttemptFailed();
                // Each Cancel asks for confirmation; declining shows the login dialog again, and
                // only OK leaves the loop.
                while (_lf.ShowDialog() == DialogResult.Cancel)
                {
                    if (ConfirmCancelTweet())
                    {
                        EndUpload();
                        SetScreenshotState(TakeScreenshotState.Idle);
                        return;
                    }
                }
                _lf.Dispose();
                _lf = null;

                SetScreenshotState(TakeScreenshotState.PostingPic);
                _tpu.SetLogin(Config.AppSettings.Login.UserName, Config.AppSettings.Login.Password);
                _tpu.SendTweetAndPic();
                return;
            }

            // The popup is reused while it is alive and recreated after it has been disposed.
            if (_apf == null || _apf.IsDisposed)
                _apf = new AlertPopupForm();

            if (e.Succeeded)
            {
                if (Config.AppSettings.ExtraSettings.ShowSuccessMessage)
                {
                    _apf.SetSuccessMessage(e.PicURL);
                    _apf.Show();
                }
                else
                {
                    _apf.Close();
                    _apf.Dispose();
                    _apf = null;
                }

                EndUpload();
                SetScreenshotState(TakeScreenshotState.Idle);
                return;
            }

            // A timeout skips EndUpload, so the uploader and picture remain for Retry Upload or
            // Save Picture.
            if (e.ServiceTimeout.Length > 0)
            {
                _apf.SetTimeoutError(e.ServiceTimeout);
                _apf.Show();
                SetScreenshotState(TakeScreenshotState.UploadError);
                return;
            }

            // Any other failure discards the upload and picture before the error is shown and the
            // state returns to Idle.
            EndUpload();

            _apf.SetGenericError(e.ErrorMsg);
            _apf.Show();

            SetScreenshotState(TakeScreenshotState.Idle);
 

        }

        /// <summary>
        /// Schedules the next check one week ahead after a successful check, or one hour ahead
        /// after a failed one, and saves the settings so the schedule survives a restart.
        /// </summary>
        private void OnUpdateCheckComplete(object sender, bool success)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventUpdateCheckComplete(OnUpdateCheckComplete), new object[] { sender, success });
                return;
            }

            Int64 curTime = (Int64)(DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
            // 604,800 seconds in a week and 3,600 in an hour, added to the same local-time seconds
            // that the constructor compares against.
            int oneWeek = 60 * 60 * 24 * 7;
            int oneHour = 60 * 60;

            if(success)
                Config.AppSettings.InternalData.NextUpdateTime = curTime + oneWeek;
            else
                Config.AppSettings.InternalData.NextUpdateTime = curTime + oneHour;

            Config.SaveSettings();

            // The checker is released here, so a later check needs the constructor to create a new
            // UpdateChecker.
            _uc.CancelCheck();
            _uc = null;
        }

        /// <summary>
        /// Places the current picture on the clipboard as a bitmap; the second argument to
        /// SetDataObject keeps the data available after the program exits.
        /// </summary>
        private void OnCopyImageToClipboard(object sender)
        {
            try
            {
                DataObject imgData = new DataObject();
                imgData.SetData(DataFormats.Bitmap, true, _screenshot);
                Clipboard.SetDataObject(imgData, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("{0}", ex.Message), "Error! Clipboard Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Suggests the Desktop folder and always writes PNG data, whatever extension the user
        /// types.
        /// </summary>
        private void OnSaveImageToDisk(object sender)
        {
            SaveFileDialog sfd = new SaveFileDialog();

            sfd.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            sfd.Filter = "PNG File (*.png)|";
            sfd.DefaultExt = "png";
            sfd.FilterIndex = 1;
            sfd.Title = "Save screen snapshot!";
            sfd.AddExtension = true;
            sfd.RestoreDirectory = true;

            if (sfd.ShowDialog() != DialogResult.OK)
                return;

            try
            {
                _screenshot.Save(sfd.FileName, System.Drawing.Imaging.ImageFormat.Png);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("{0}", ex.Message), "Error! Save Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
   
        }

        #region Tray Context Menu Event Handlers

        /// <summary>
        /// The region capture from the menu starts only from Idle.
        /// </summary>
        private void strpSnapRegion_Click(object sender, EventArgs e)
        {
            if (_currentState == TakeScreenshotState.Idle)
                SetScreenshotState(TakeScreenshotState.TakingPicture);
        }

        /// <summary>
        /// Cancels the current flow without asking, because it passes false to
        /// ToggleScreenshotState.
        /// </summary>
        private void cntxtCancel_Click(object sender, EventArgs e)
        {
            if(_currentState != TakeScreenshotState.Idle)
                ToggleScreenshotState(false);
        }

        /// <summary>
        /// A double-click starts a region capture, and only from Idle.
        /// </summary>
        private void niSysTray_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if(_currentState == TakeScreenshotState.Idle)
                ToggleScreenshotState(true);
        }

        /// <summary>
        /// Opens a single settings form; its hotkey and print-screen events are wired each time a
        /// new form is created.
        /// </summary>
        private void strpSettings_Click(object sender, EventArgs e)
        {
            if (_sf == null || _sf.IsDisposed)
            {
                _sf = new SettingsForm();
                _sf.HotKeyChanged += new HotKeyChangedHandler(OnSettingsHotKeyChanged);
                _sf.HotKeyPrintScreen += new HotKeyPrintScreenHandler(OnSettingsPrintScreen);
                _sf.Show();
            }
        }

        private void strpAbout_Click(object sender, EventArgs e)
        {
            if (_af == null || _af.IsDisposed)
            {
                _af = new AboutForm();
                _af.Show();
            }
        }

        private void strpExit_Click(object sender, EventArgs e)
        {
            EndProgram();
        }

        #endregion

        #region Screenshot Menu Event Handlers

        /// <summary>
        /// Captures only the primary screen's bounds, not any other monitor.
        /// </summary>
        private void strpFullScreen_Click(object sender, EventArgs e)
        {
            Rectangle snapRegion = Screen.PrimaryScreen.Bounds;
            TakeScreenshot(snapRegion);
        }

        private void strpFromFile_Click(object sender, EventArgs e)
        {
            SetSnapshotFromFile();
        }

        private void strpSavePicture_Click(object sender, EventArgs e)
        {
            OnSaveImageToDisk(sender);
        }

        /// <summary>
        /// Resends with the uploader that is already configured, reusing its stored login, message
        /// and picture data.
        /// </summary>
        private void strpRetryUpload_Click(object sender, EventArgs e)
        {
            SetScreenshotState(TakeScreenshotState.PostingPic);
            _tpu.SendTweetAndPic();
        }

        #endregion

        #endregion

        #region Global Hotkey Handler

        /// <summary>
        /// Messages other than WM_HOTKEY pass straight to the base class. For a hotkey message,
        /// WParam carries the ID the hotkey was registered with, and each capture action runs only
        /// from Idle, so hotkeys pressed during an active flow are ignored.
        /// </summary>
        protected override void WndProc(ref Message m)
        {                                           
            if (m.Msg != (int)Win32.Msgs.WM_HOTKEY) 
            {
                base.WndProc(ref m);
                return;
            }

            switch ((int)m.WParam)
            {
                // Goes through ToggleScreenshotState, which from Idle opens the region capture
                // form.
                case (int)HotkeyID.ScreenRegion:
                    if(_currentState == TakeScreenshotState.Idle)
                        ToggleScreenshotState(true);
                    break;

                case (int)HotkeyID.ScreenFull:
                    if (_currentState == TakeScreenshotState.Idle)
                    { 
                        Rectangle snapRegion = Screen.PrimaryScreen.Bounds;
                        TakeScreenshot(snapRegion);
                    }
                    break;

                case (int)HotkeyID.FromFile:
                    if (_currentState == TakeScreenshotState.Idle)
                        SetSnapshotFromFile();
                    break;

                // The write-tweet hotkey has no action.
                case (int)HotkeyID.WriteTweet:
                    break;

                case -2:       // Print screen button HotKey
                    if (_currentState == TakeScreenshotState.Idle)
                    {
                        Rectangle snapRegion = Screen.PrimaryScreen.Bounds;
                        TakeScreenshot(snapRegion);
                    }
                    break;

                case -1:       // Alt + Print screen button HotKey
                    if (_currentState == TakeScreenshotState.Idle)
                    {
                        // Rectangle.Empty means no window bounds were obtained, so nothing is
                        // captured.
                        Rectangle snapRegion = WindowRect.GetFromCurrentWindow();
                        if (snapRegion != Rectangle.Empty)
                            TakeScreenshot(snapRegion);
                    }
                    break;

                default:
                    break;
            }

            // The base class still receives the hotkey message after it has been handled.
            base.WndProc(ref m);
        }

        #endregion

        #region Windows Form Overrides

        /// <summary>
        /// Hides the window as soon as it is first shown, so the program appears only as its tray
        /// icon.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            this.Hide();
            ShowInTaskbar = false;              // Not like anyone is EVER going to see it :P
            this.Visible = false;

        }
        #endregion

    }
}

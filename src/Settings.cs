using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace DesktopTweet
{
    /// <summary>
    /// The user's settings, as Config writes them to settings.xml. A new instance is the
    /// first-run set.
    /// </summary>
    public class Settings
    {
        public Hotkeys Hotkeys = new Hotkeys();
        public TwitterLogin Login = new TwitterLogin();
        public ExtraSettings ExtraSettings = new ExtraSettings();
        public InternalData InternalData = new InternalData();
    }

    /// <summary>
    /// The hotkey of each capture command. The pre-set keys are Ctrl + Shift + R, F and O.
    /// </summary>
    public class Hotkeys
    {
        public HotKeySequence ScreenRegionHotkey = new HotKeySequence((int)MainForm.HotkeyID.ScreenRegion, Keys.Control | Keys.Shift, Keys.R);
        public HotKeySequence ScreenFullHotkey = new HotKeySequence((int)MainForm.HotkeyID.ScreenFull, Keys.Control | Keys.Shift, Keys.F);
        public HotKeySequence FromFileHotkey = new HotKeySequence((int)MainForm.HotkeyID.FromFile, Keys.Control | Keys.Shift, Keys.O);
    }

    /// <summary>
    /// A key combination and the ID that WM_HOTKEY reports for it. Keys.None means no hotkey.
    /// </summary>
    public class HotKeySequence
    {
        public HotKeySequence()
        {
        }

        public HotKeySequence(int id, Keys modifiers, Keys key)
        {
            ID = id;
            Modifiers = modifiers;
            Key = key;
        }

        public int ID { get; set; }
        public Keys Modifiers { get; set; }
        public Keys Key { get; set; }
    }

    /// <summary>
    /// The Twitter name and password. Without RememberLogin they serve this run only and are
    /// left out of settings.xml.
    /// </summary>
    public class TwitterLogin
    {
        public String UserName = "";
        public String Password = "";
        public Boolean RememberLogin = true;

        public bool ShouldSerializeUserName() { return RememberLogin; }
        public bool ShouldSerializePassword() { return RememberLogin; }

        public bool IsLoginReady()
        {
            return UserName.Length > 0 && Password.Length > 0;
        }
    }

    public class ExtraSettings
    {
        public Boolean DoPrintScreen = false;
        public Boolean ShowSuccessMessage = true;
        public Boolean DoUpdateCheck = true;

        /// <summary>
        /// Setting it adds or removes the program's value under the user's Run key.
        /// </summary>
        public Boolean StartOnBoot
        {
            get { return _startOnBoot; }
            set
            {
                if (_startOnBoot == value)
                    return;
                _startOnBoot = value;
                using (RegistryKey run = Registry.CurrentUser.CreateSubKey(RunKey))
                {
                    if (value)
                        run.SetValue("DesktopTweet", "\"" + typeof(ExtraSettings).Assembly.Location + "\"");
                    else
                        run.DeleteValue("DesktopTweet", false);
                }
            }
        }

        internal const String RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private Boolean _startOnBoot = false;
    }

    public class InternalData
    {
        public Int64 NextUpdateTime = 0;
        public Boolean PostPicsToTwitter = true;
        public String LastUploadService = "";
    }
}

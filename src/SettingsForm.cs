/*
 * Fills the dialog from Config.AppSettings when it loads and keeps editable copies of the three
 * hotkeys in _hotkeys while the user switches commands and presses keys. On Save it rejects
 * duplicate key combinations, then writes everything back to Config.AppSettings, raises events for
 * what changed and persists the settings. Cancel closes the form without writing anything.
 */
using System;
using System.Collections;
using System.Windows.Forms;


namespace DesktopTweet
{
    public partial class SettingsForm : Form
    {
        /// <summary>
        /// Raised once for each hotkey whose combination differs from the stored one. It carries a
        /// new sequence with the stored ID.
        /// </summary>
        public event HotKeyChangedHandler HotKeyChanged;

        /// <summary>
        /// Raised only when the PrintScreen checkbox differs from the stored value. It passes the
        /// new checked state.
        /// </summary>
        public event HotKeyPrintScreenHandler HotKeyPrintScreen;

        /// <summary>
        /// Values index both the combo box items and _hotkeys. WriteTweet has no combo item and no
        /// list entry.
        /// </summary>
        private enum HotkeyMenu
        {
            SnapRegion = 0,
            SnapFullScreen = 1,
            SnapFile = 2,
            WriteTweet = 3
        }

        /// <summary>
        /// Working copies of the hotkeys. Edits reach the settings only through UpdateHotkey on
        /// save.
        /// </summary>
        ArrayList _hotkeys;
                
        public SettingsForm()
        {
            InitializeComponent();
        }

        private void SettingsForm_Load(object sender, EventArgs e)
        {
            Settings settings = Config.AppSettings;

            txtUsername.Text = settings.Login.UserName;
            txtPassword.Text = settings.Login.Password;
            chkRemember.Checked = settings.Login.RememberLogin;
            this.txtHotkey.SetHotKey(settings.Hotkeys.ScreenRegionHotkey.Modifiers, settings.Hotkeys.ScreenRegionHotkey.Key);
            chkDoPrintScreen.Checked = settings.ExtraSettings.DoPrintScreen;
            chkWindowsStartup.Checked = settings.ExtraSettings.StartOnBoot;
            chkShowSuccess.Checked = settings.ExtraSettings.ShowSuccessMessage;
            chkUpdatesCheck.Checked = settings.ExtraSettings.DoUpdateCheck;

            SetupHotkeys();
        }

        private void SetupHotkeys()
        {
            Hotkeys hotkeys = Config.AppSettings.Hotkeys;

            // List order must match the combo box items and the HotkeyMenu indices used when
            // saving.
            _hotkeys = new ArrayList();
            _hotkeys.Add(new HotKeySequence(hotkeys.ScreenRegionHotkey.ID, hotkeys.ScreenRegionHotkey.Modifiers, hotkeys.ScreenRegionHotkey.Key));
            _hotkeys.Add(new HotKeySequence(hotkeys.ScreenFullHotkey.ID, hotkeys.ScreenFullHotkey.Modifiers, hotkeys.ScreenFullHotkey.Key));
            _hotkeys.Add(new HotKeySequence(hotkeys.FromFileHotkey.ID, hotkeys.FromFileHotkey.Modifiers, hotkeys.FromFileHotkey.Key));
            
            // Changing the index from -1 to 0 fires cmbHotkeys_SelectedIndexChanged, which reads
            // _hotkeys, so the list must be filled first.
            cmbHotkeys.SelectedIndex = (int)HotkeyMenu.SnapRegion;
            this.txtHotkey.SetHotKey(hotkeys.ScreenRegionHotkey.Modifiers, hotkeys.ScreenRegionHotkey.Key);
        }

        private void cmbHotkeys_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo box is a DropDownList, so after SetupHotkeys the index stays between 0 and
            // 2.
            HotKeySequence hks = (HotKeySequence)_hotkeys[cmbHotkeys.SelectedIndex];
            txtHotkey.SetHotKey(hks.Modifiers, hks.Key);
        }

        /// <summary>
        /// Stores the captured combination in the selected entry, so edits survive switching to
        /// another command.
        /// </summary>
        private void txtHotkey_KeyUp(object sender, KeyEventArgs e)
        {
            ((HotKeySequence)_hotkeys[cmbHotkeys.SelectedIndex]).Modifiers = this.txtHotkey.ModifierKeys;
            ((HotKeySequence)_hotkeys[cmbHotkeys.SelectedIndex]).Key = this.txtHotkey.Key;
        }

        private void btnSaveSettings_Click(object sender, EventArgs e)
        {
            TwitterLogin settingsLogin = Config.AppSettings.Login;


            // The check runs before any write, so a rejected save leaves the settings untouched
            // and the dialog open.
            if (CheckHotkeyRedundancy())
            {
                MessageBox.Show("Two or more hotkeys are using the same key combination! Please go back and fix it!", "Error: Hotkey redundancy detected!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // login details
            settingsLogin.UserName = txtUsername.Text;
            settingsLogin.Password = txtPassword.Text;
            settingsLogin.RememberLogin = chkRemember.Checked;

            // hotkeys
            UpdateHotkey((HotKeySequence)_hotkeys[(int)HotkeyMenu.SnapRegion], ref Config.AppSettings.Hotkeys.ScreenRegionHotkey);
            UpdateHotkey((HotKeySequence)_hotkeys[(int)HotkeyMenu.SnapFullScreen], ref Config.AppSettings.Hotkeys.ScreenFullHotkey);
            UpdateHotkey((HotKeySequence)_hotkeys[(int)HotkeyMenu.SnapFile], ref Config.AppSettings.Hotkeys.FromFileHotkey);

            // extra settings
            if (Config.AppSettings.ExtraSettings.DoPrintScreen != chkDoPrintScreen.Checked)
                if (HotKeyPrintScreen != null)
                    HotKeyPrintScreen(this, chkDoPrintScreen.Checked);

            // This is assigned only after the comparison above, because that comparison needs the
            // old value.
            Config.AppSettings.ExtraSettings.DoPrintScreen = chkDoPrintScreen.Checked;
            Config.AppSettings.ExtraSettings.StartOnBoot = chkWindowsStartup.Checked;
            Config.AppSettings.ExtraSettings.ShowSuccessMessage = chkShowSuccess.Checked;
            Config.AppSettings.ExtraSettings.DoUpdateCheck = chkUpdatesCheck.Checked;
            
            Config.SaveSettings();

            this.Close();
            this.Dispose();
        }

        /// <summary>
        /// Compares every pair of distinct positions i and j. Entries whose Key is None are
        /// skipped, so several unset hotkeys never clash. For example, if region and file are both
        /// Ctrl+F, it returns true at i=0, j=2.
        /// </summary>
        private bool CheckHotkeyRedundancy()
        {
            int i = 0, j = 0;

            foreach (HotKeySequence hk1 in _hotkeys)
            {
                j = 0;
                foreach (HotKeySequence hk2 in _hotkeys)
                {
                    if (i != j)
                        if (hk2.Key == hk1.Key && hk2.Modifiers == hk1.Modifiers && hk1.Key != Keys.None)
                            return true;
                    j++;
                }

                i++;
            }

            return false;
        }

        /// <summary>
        /// Returns early when nothing changed, so no event is raised. Otherwise it updates the
        /// stored sequence in place and announces a fresh copy that keeps the stored ID.
        /// </summary>
        private void UpdateHotkey(HotKeySequence localHotkey, ref HotKeySequence settingsHotKey)
        {
            if (localHotkey.Modifiers == settingsHotKey.Modifiers &&
                localHotkey.Key == settingsHotKey.Key)
                return;

            settingsHotKey.Modifiers = localHotkey.Modifiers;
            settingsHotKey.Key = localHotkey.Key;
            if (HotKeyChanged != null)
                HotKeyChanged(this, new HotKeySequence(settingsHotKey.ID, settingsHotKey.Modifiers, settingsHotKey.Key));
        }

        /// <summary>
        /// Edits held in _hotkeys are discarded; Config.AppSettings is not touched.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
            this.Dispose();
        }
    }
}

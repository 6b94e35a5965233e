/*
 * Exercises settings persistence through Config, the start-on-boot registry value and the settings
 * dialog's duplicate-hotkey check. The tests change the shared Config.AppSettings object in place,
 * which is why the last test restores a key at its end.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace DesktopTweet.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SettingsRoundTripThroughConfigLeavesTheLoginOutWithoutRememberMe()
        {
            Settings s = Config.AppSettings;
            s.Login.UserName = "alice";
            s.Login.Password = "hunter2";
            s.Login.RememberLogin = false;
            s.Hotkeys.ScreenFullHotkey.Modifiers = Keys.Alt;
            s.Hotkeys.ScreenFullHotkey.Key = Keys.F9;
            s.ExtraSettings.DoPrintScreen = true;
            // 1234567890123 is larger than int's 2147483647, so the round trip shows the value is
            // kept at 64 bits.
            s.InternalData.NextUpdateTime = 1234567890123;
            s.InternalData.LastUploadService = "yfrog";

            Config.SaveSettings();
            Settings loaded = Config.LoadSettings();

            // With RememberLogin false the password must not reach the file at all, and the
            // reloaded login comes back empty.
            Assert.DoesNotContain("hunter2", File.ReadAllText(Config.ConfigFilePath));
            Assert.Equal("", loaded.Login.UserName);
            Assert.Equal("", loaded.Login.Password);
            Assert.False(loaded.Login.RememberLogin);
            Assert.Equal(Keys.Alt, loaded.Hotkeys.ScreenFullHotkey.Modifiers);
            Assert.Equal(Keys.F9, loaded.Hotkeys.ScreenFullHotkey.Key);
            Assert.True(loaded.ExtraSettings.DoPrintScreen);
            Assert.Equal(1234567890123, loaded.InternalData.NextUpdateTime);
            Assert.Equal("yfrog", loaded.InternalData.LastUploadService);

            s.Login.RememberLogin = true;
            Config.SaveSettings();
            Assert.Equal("hunter2", Config.LoadSettings().Login.Password);
        }

        [Fact]
        public void BrokenSettingsFileGivesTheFirstRunSet()
        {
            // The XML is cut off after an open tag, so parsing fails and LoadSettings is expected
            // to fall back to the first-run values.
            File.WriteAllText(Config.ConfigFilePath, "<Settings><Hotkeys>");

            Settings loaded = Config.LoadSettings();

            Assert.Equal("", loaded.Login.UserName);
            Assert.True(loaded.ExtraSettings.DoUpdateCheck);
            Assert.True(loaded.ExtraSettings.ShowSuccessMessage);
            HotKeySequence[] keys = { loaded.Hotkeys.ScreenRegionHotkey, loaded.Hotkeys.ScreenFullHotkey, loaded.Hotkeys.FromFileHotkey };
            Assert.All(keys, k => Assert.NotEqual(Keys.None, k.Key));
            // Each hotkey's modifiers and key are joined into one string, and counting distinct
            // strings checks that the three defaults never clash.
            Assert.Equal(3, keys.Select(k => k.Modifiers + "+" + k.Key).Distinct().Count());
        }

        [Fact]
        public void StartOnBootAddsAndRemovesTheRunValue()
        {
            ExtraSettings extra = new ExtraSettings();

            extra.StartOnBoot = true;
            using (RegistryKey run = Registry.CurrentUser.OpenSubKey(ExtraSettings.RunKey))
                Assert.Contains("DesktopTweet", (string)run.GetValue("DesktopTweet"));

            extra.StartOnBoot = false;
            using (RegistryKey run = Registry.CurrentUser.OpenSubKey(ExtraSettings.RunKey))
                Assert.Null(run.GetValue("DesktopTweet"));
        }

        [Fact]
        public void SettingsDialogRefusesTwoCommandsOnOneCombination()
        {
            Settings s = Config.AppSettings;
            s.Hotkeys.ScreenRegionHotkey.Modifiers = Keys.Control | Keys.Shift;
            s.Hotkeys.ScreenRegionHotkey.Key = Keys.R;
            s.Hotkeys.FromFileHotkey.Modifiers = Keys.Control | Keys.Shift;
            s.Hotkeys.FromFileHotkey.Key = Keys.R;
            s.ExtraSettings.DoPrintScreen = false;
            // Deleting the file first means its absence after Save proves nothing was written.
            File.Delete(Config.ConfigFilePath);

            using (SettingsForm form = new SettingsForm())
            {
                bool printScreenRaised = false;
                form.HotKeyPrintScreen += delegate { printScreenRaised = true; };
                form.Show();
                ((CheckBox)form.Controls.Find("chkDoPrintScreen", true)[0]).Checked = true;
                Button save = (Button)form.Controls.Find("btnSaveSettings", true)[0];

                // The refusal shows a message box; CloseNextDialog closes it and returns its
                // title.
                string title = Ui.CloseNextDialog(save.PerformClick);

                Assert.Equal("Error: Hotkey redundancy detected!", title);
                Assert.False(form.IsDisposed);
                // No print-screen event fired and the checked box never reached the shared
                // settings, so the refusal left everything unchanged.
                Assert.False(printScreenRaised);
                Assert.False(s.ExtraSettings.DoPrintScreen);
                Assert.False(File.Exists(Config.ConfigFilePath));
            }
            // Moves the from-file key off Ctrl+Shift+R, so the clash does not stay in the shared
            // settings for later tests.
            s.Hotkeys.FromFileHotkey.Key = Keys.O;
        }
    }
}

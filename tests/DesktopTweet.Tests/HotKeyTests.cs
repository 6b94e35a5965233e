/*
 * Registers global hotkeys against a real window handle and checks refusal, moving and dispatch.
 * The dispatch test sends real key presses with the xdotool program and waits for the form they
 * should open. Within each test the ids differ while combinations repeat, so a refusal can only
 * come from a taken combination.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DesktopTweet.Tests
{
    public class HotKeyTests
    {
        /// <summary>
        /// Blocks until xdotool exits, so the key events have been sent before the test starts
        /// waiting.
        /// </summary>
        static void PressKeys(string keys)
        {
            using (Process xdotool = Process.Start("xdotool", "key " + keys))
                xdotool.WaitForExit();
        }

        [Fact]
        public void TakenCombinationThrowsAndNamesIt()
        {
            using (Form form = new Form())
            {
                HotKey first = new HotKey(form.Handle, new HotKeySequence(11, Keys.Control | Keys.Alt, Keys.K), false);
                HotKey second = new HotKey(form.Handle, new HotKeySequence(12, Keys.Control | Keys.Alt, Keys.K), false);
                first.Register();

                Exception refused = Assert.ThrowsAny<Exception>(() => second.Register());

                Assert.Contains("Ctrl + Alt + K", refused.Message);
                first.Unregister();
                // The same combination registers once the first holder let go, so the earlier
                // refusal came from the taken combination.
                second.Register();
                second.Unregister();
            }
        }

        [Fact]
        public void SetNewHotKeysMovesTheRegistration()
        {
            using (Form form = new Form())
            {
                HotKey hotkey = new HotKey(form.Handle, new HotKeySequence(13, Keys.Control | Keys.Alt, Keys.J), false);
                hotkey.Register();

                hotkey.SetNewHotKeys(new HotKeySequence(13, Keys.Control | Keys.Alt, Keys.L), true);

                // The old Ctrl+Alt+J registers freely under another id while Ctrl+Alt+L is
                // refused, so the move released one and took the other.
                HotKey oldCombination = new HotKey(form.Handle, new HotKeySequence(14, Keys.Control | Keys.Alt, Keys.J), false);
                oldCombination.Register();
                oldCombination.Unregister();
                HotKey newCombination = new HotKey(form.Handle, new HotKeySequence(15, Keys.Control | Keys.Alt, Keys.L), false);
                Assert.ThrowsAny<Exception>(() => newCombination.Register());
                hotkey.Unregister();
            }
        }

        [Fact]
        public void HotKeyGivenInSettingsToACommandWithoutOneOpensTheFrame()
        {
            Settings s = Config.AppSettings;
            s.Login.UserName = "alice";
            s.Login.Password = "hunter2";
            s.ExtraSettings.DoUpdateCheck = false;
            s.ExtraSettings.DoPrintScreen = false;
            s.Hotkeys.ScreenRegionHotkey.Key = Keys.None;
            s.Hotkeys.ScreenFullHotkey = new HotKeySequence(2, Keys.Control | Keys.Alt, Keys.F);
            s.Hotkeys.FromFileHotkey = new HotKeySequence(3, Keys.Control | Keys.Alt, Keys.O);
            Config.FirstTime = false;

            using (MainForm main = new MainForm())
            {
                MethodInfo changed = typeof(MainForm).GetMethod("OnSettingsHotKeyChanged", BindingFlags.NonPublic | BindingFlags.Instance);
                // Ids 2 and 3 went to the full-screen and from-file sequences, and the region
                // sequence has no key. Id 1 now gets Ctrl+Alt+Y; id 4 matches none of the
                // sequences set above.
                changed.Invoke(main, new object[] { null, new HotKeySequence(1, Keys.Control | Keys.Alt, Keys.Y) });
                changed.Invoke(main, new object[] { null, new HotKeySequence(4, Keys.Control | Keys.Alt, Keys.T) });

                PressKeys("ctrl+alt+y");

                // The press is expected to open the capture frame, searched among open forms while
                // messages are pumped for up to ten seconds.
                Assert.True(Ui.WaitFor(() => Application.OpenForms.OfType<ScreenCaptureForm>().Any()));
                Application.OpenForms.OfType<ScreenCaptureForm>().First().Close();
            }
        }
    }
}

using System;
using System.Windows.Forms;

namespace DesktopTweet
{
    public delegate void HotKeyChangedHandler(object sender, HotKeySequence e);

    public delegate void HotKeyPrintScreenHandler(object sender, bool doPrintScreen);

    /// <summary>
    /// One global hotkey, registered for a window that then gets WM_HOTKEY with the
    /// sequence's ID.
    /// </summary>
    public class HotKey
    {
        private readonly IntPtr _hWnd;
        private readonly HotKeySequence _sequence;
        private readonly bool _printScreen;
        private bool _registered = false;

        public HotKey(IntPtr hWnd, HotKeySequence sequence, bool printScreen)
        {
            _hWnd = hWnd;
            // A copy, so later changes to the caller's sequence do not change this key.
            _sequence = new HotKeySequence(sequence.ID, sequence.Modifiers, sequence.Key);
            _printScreen = printScreen;
        }

        /// <summary>
        /// Registers the combination. Throws when the system refuses it.
        /// </summary>
        public void Register()
        {
            if (_registered || _sequence.Key == Keys.None)
                return;

            Win32.Modifiers mods = 0;
            if ((_sequence.Modifiers & Keys.Alt) != 0) mods |= Win32.Modifiers.MOD_ALT;
            if ((_sequence.Modifiers & Keys.Control) != 0) mods |= Win32.Modifiers.MOD_CONTROL;
            if ((_sequence.Modifiers & Keys.Shift) != 0) mods |= Win32.Modifiers.MOD_SHIFT;

            if (!Win32.RegisterHotKey(_hWnd, _sequence.ID, (uint)mods, (uint)_sequence.Key))
                throw new Exception(string.Format("The {0} hotkey {1} could not be registered! Another program may be using it.",
                    _printScreen ? "Print Screen" : "DesktopTweet",
                    HotKeyTextBox.Describe(_sequence.Modifiers, _sequence.Key)));

            _registered = true;
        }

        public void Unregister()
        {
            if (!_registered)
                return;

            Win32.UnregisterHotKey(_hWnd, _sequence.ID);
            _registered = false;
        }

        /// <summary>
        /// Takes the new combination for the same ID, releasing the old one, and registers the
        /// new one when asked.
        /// </summary>
        public void SetNewHotKeys(HotKeySequence sequence, bool register)
        {
            Unregister();
            _sequence.Modifiers = sequence.Modifiers;
            _sequence.Key = sequence.Key;

            if (register)
                Register();
        }
    }
}

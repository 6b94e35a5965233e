using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DesktopTweet
{
    /// <summary>
    /// A text box that takes a key combination instead of text, such as "Ctrl + Shift + R".
    /// Backspace or Delete alone clears it to "None".
    /// </summary>
    public class HotKeyTextBox : TextBox
    {
        private Keys _modifiers = Keys.None;
        private Keys _key = Keys.None;

        public HotKeyTextBox()
        {
            ShortcutsEnabled = false;
        }

        [DefaultValue(Keys.None)]
        public new Keys ModifierKeys
        {
            get { return _modifiers; }
            set { _modifiers = value; }
        }

        [DefaultValue(Keys.None)]
        public Keys Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public void SetHotKey(Keys modifiers, Keys key)
        {
            _modifiers = modifiers;
            _key = key;
            Text = Describe(modifiers, key);
        }

        public static string Describe(Keys modifiers, Keys key)
        {
            if (key == Keys.None)
                return "None";

            List<string> parts = new List<string>();
            if ((modifiers & Keys.Control) != 0) parts.Add("Ctrl");
            if ((modifiers & Keys.Alt) != 0) parts.Add("Alt");
            if ((modifiers & Keys.Shift) != 0) parts.Add("Shift");
            parts.Add(key.ToString());
            return String.Join(" + ", parts.ToArray());
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            e.Handled = true;
            e.SuppressKeyPress = true;

            if (e.Modifiers == Keys.None && (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete))
                SetHotKey(Keys.None, Keys.None);
            else if (e.KeyCode != Keys.ControlKey && e.KeyCode != Keys.ShiftKey && e.KeyCode != Keys.Menu)
                SetHotKey(e.Modifiers, e.KeyCode);

            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}

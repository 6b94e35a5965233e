using System;
using System.Drawing;

namespace DesktopTweet
{
    /// <summary>
    /// The screen rectangle of the active window, for Alt + Print Screen.
    /// </summary>
    public static class WindowRect
    {
        public static Rectangle GetFromCurrentWindow()
        {
            IntPtr hWnd = Win32.GetForegroundWindow();
            Win32.RECT rect;
            if (hWnd == IntPtr.Zero || !Win32.GetWindowRect(hWnd, out rect))
                return Rectangle.Empty;

            return Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom);
        }
    }
}

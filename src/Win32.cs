/*
 * Declares the user32 functions and constants that hotkey registration and the active-window
 * rectangle use, in shapes matching the native signatures.
 */
using System;
using System.Runtime.InteropServices;

namespace DesktopTweet
{
    /// <summary>
    /// The user32 calls that the global hotkeys and the active window capture need.
    /// </summary>
    internal static class Win32
    {
        public enum Msgs
        {
            WM_HOTKEY = 0x0312,
        }

        /// <summary>
        /// Flags lets the modifier values be OR-ed together, e.g. MOD_CONTROL | MOD_ALT = 0x0003,
        /// before they go in as fsModifiers.
        /// </summary>
        [Flags]
        public enum Modifiers : uint
        {
            MOD_ALT = 0x0001,
            MOD_CONTROL = 0x0002,
            MOD_SHIFT = 0x0004,
        }

        /// <summary>
        /// Sequential layout keeps the four ints in native RECT order, so GetWindowRect can fill
        /// the struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);
    }
}

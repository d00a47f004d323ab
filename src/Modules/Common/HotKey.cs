using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TypePal.Modules.Common
{
    /// <summary>
    /// System-wide hotkeys. A registered key reaches the window as a WM_HOTKEY message carrying its
    /// id. Under Mono the call goes to the stand-in stubs/user32.c.
    /// </summary>
    internal class HotKey
    {
        [Flags]
        public enum KeyModifiers
        {
            None = 0,
            Alt = 1,
            Ctrl = 2,
            Shift = 4,
            WindowsKey = 8
        }

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, KeyModifiers fsModifiers, Keys vk);
    }
}

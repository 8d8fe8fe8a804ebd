using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MegaTron.Helpers
{
    /// <summary>
    /// The Windows user32 functions, messages and structures the program uses (every user32 import is here).
    /// </summary>
    internal static class WinApi
    {
        private const string USER32 = "user32.dll";

        /// <summary>
        /// The message that hands data (here a url) to another window.
        /// </summary>
        public const int WM_COPYDATA = 0x004A;

        /// <summary>
        /// Places a window above all non-topmost windows.
        /// </summary>
        public static readonly IntPtr HWND_NOTOPMOST = new IntPtr(-2);

        /// <summary>
        /// Posts a message to every top-level window.
        /// </summary>
        public static readonly IntPtr HWND_BROADCAST = new IntPtr(0xFFFF);

        /// <summary>
        /// The data of a WM_COPYDATA message; lpData is the string handed over.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpData;
        }

        /// <summary>
        /// A callback of EnumWindows.
        /// </summary>
        public delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        /// <summary>
        /// A hook procedure of SetWindowsHookEx.
        /// </summary>
        public delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Changes the size, position and Z order of a window.
        /// </summary>
        [DllImport(USER32)]
        public static extern bool SetWindowPos(HandleRef hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, SetWindowPosFlags uFlags);

        /// <summary>
        /// Brings a window to the foreground and activates it.
        /// </summary>
        [DllImport(USER32)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Gives the system-wide message id of a name.
        /// </summary>
        [DllImport(USER32, CharSet = CharSet.Unicode)]
        public static extern uint RegisterWindowMessage(string lpString);

        /// <summary>
        /// Posts a message to a window (or to all with HWND_BROADCAST).
        /// </summary>
        [DllImport(USER32, CharSet = CharSet.Unicode)]
        public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Sends a WM_COPYDATA message to a window and waits for it to be handled.
        /// </summary>
        [DllImport(USER32, CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref COPYDATASTRUCT lParam);

        /// <summary>
        /// Calls the callback for every top-level window.
        /// </summary>
        [DllImport(USER32)]
        public static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);

        /// <summary>
        /// Gives the id of the thread that created a window and of its process.
        /// </summary>
        [DllImport(USER32)]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        /// <summary>
        /// Installs a hook procedure.
        /// </summary>
        [DllImport(USER32, CharSet = CharSet.Unicode)]
        public static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, uint dwThreadId);

        /// <summary>
        /// Removes a hook procedure.
        /// </summary>
        [DllImport(USER32)]
        public static extern bool UnhookWindowsHookEx(IntPtr hhk);

        /// <summary>
        /// Passes the hook information to the next hook procedure.
        /// </summary>
        [DllImport(USER32)]
        public static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Tells whether a key is down (high bit set) at the time of the call.
        /// </summary>
        [DllImport(USER32)]
        public static extern short GetAsyncKeyState(int vKey);

        /// <summary>
        /// Makes the form visible, restored and in front.
        /// </summary>
        public static void ShowToFront(Form form, IntPtr handle)
        {
            form.Visible = true;
            if (form.WindowState == FormWindowState.Minimized)
            {
                form.WindowState = FormWindowState.Normal;
            }

            SetForegroundWindow(handle);
        }
    }
}

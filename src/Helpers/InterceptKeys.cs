using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MegaTron.Helpers
{
    /// <summary>
    /// A low-level keyboard hook that remembers which keys are held.
    /// </summary>
    internal static class InterceptKeys
    {
        private const int WH_KEYBOARD_LL = 13;
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_SYSKEYDOWN = 0x0104;

        private static readonly bool[] _held = new bool[256];
        private static readonly WinApi.HookProc _proc = HookCallback;
        private static IntPtr _hookId = IntPtr.Zero;

        /// <summary>
        /// Installs the hook, starting from the keys held now.
        /// </summary>
        public static void StartHook()
        {
            if (_hookId != IntPtr.Zero)
            {
                return;
            }

            for (int key = 1; key < _held.Length; key++)
            {
                _held[key] = (WinApi.GetAsyncKeyState(key) & 0x8000) != 0;
            }

            _hookId = WinApi.SetWindowsHookEx(WH_KEYBOARD_LL, _proc, Marshal.GetHINSTANCE(typeof(InterceptKeys).Module), 0);
        }

        /// <summary>
        /// Removes the hook; the keys last seen stay known.
        /// </summary>
        public static void StopHook()
        {
            if (_hookId != IntPtr.Zero)
            {
                WinApi.UnhookWindowsHookEx(_hookId);
                _hookId = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Tells whether the key was held, as last seen by the hook.
        /// </summary>
        public static bool IsKeyCombinationPressed(Keys key)
        {
            return _held[(int)(key & Keys.KeyCode) & 0xFF];
        }

        private static IntPtr HookCallback(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0)
            {
                int message = wParam.ToInt32();
                _held[Marshal.ReadInt32(lParam) & 0xFF] = message == WM_KEYDOWN || message == WM_SYSKEYDOWN;
            }

            return WinApi.CallNextHookEx(_hookId, nCode, wParam, lParam);
        }
    }
}

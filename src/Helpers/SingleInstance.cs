using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace MegaTron.Helpers
{
    /// <summary>
    /// Keeps the program to one instance per user and hands a second start over to the first.
    /// </summary>
    internal static class SingleInstance
    {
        private const string APP_ID = "MegaTron";

        private static Mutex _mutex;

        /// <summary>
        /// The message that tells the first instance to show its window.
        /// </summary>
        public static readonly int WM_SHOWFIRSTINSTANCE = (int)WinApi.RegisterWindowMessage("WM_SHOWFIRSTINSTANCE|" + APP_ID);

        /// <summary>
        /// Takes the per-user mutex for the process's life; true when this is the first instance.
        /// </summary>
        public static bool Start()
        {
            _mutex = new Mutex(true, $@"Local\{APP_ID}|{Environment.UserDomainName}|{Environment.UserName}", out bool createdNew);
            return createdNew;
        }

        /// <summary>
        /// Hands a url (if any) to the first instance's windows as WM_COPYDATA, then asks it to show itself.
        /// </summary>
        public static void ShowFirstInstance(string url)
        {
            if (!string.IsNullOrEmpty(url))
            {
                var current = Process.GetCurrentProcess();
                var others = Process.GetProcessesByName(current.ProcessName).Where(p => p.Id != current.Id).Select(p => (uint)p.Id).ToList();
                var data = new WinApi.COPYDATASTRUCT { cbData = (url.Length + 1) * 2, lpData = url };
                WinApi.EnumWindows((hWnd, lParam) =>
                {
                    WinApi.GetWindowThreadProcessId(hWnd, out uint processId);
                    if (others.Contains(processId))
                    {
                        WinApi.SendMessage(hWnd, WinApi.WM_COPYDATA, IntPtr.Zero, ref data);
                    }

                    return true;
                }, IntPtr.Zero);
            }

            WinApi.PostMessage(WinApi.HWND_BROADCAST, WM_SHOWFIRSTINSTANCE, IntPtr.Zero, IntPtr.Zero);
        }
    }
}

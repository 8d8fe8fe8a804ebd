namespace MegaTron.Tests
{
    using MegaTron.Helpers;
    using MegaTron.Service.Support;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Xunit;

    public class WindowTests
    {
        [Fact]
        public void TrayMenuAsksThePageToRestartAndExitAndLeftClickTogglesTheMenu()
        {
            using (var app = Page.Ready())
            {
                var menu = app.Field<NotifyIcon>("trayIcon").ContextMenuStrip;
                void Click(MouseButtons button) => app.Call("OnTrayIconMouseClick", null, new MouseEventArgs(button, 1, 0, 0, 0));
                Click(MouseButtons.Right);
                Assert.False(menu.Visible);
                Click(MouseButtons.Left);
                Assert.True(menu.Visible);
                Click(MouseButtons.Left);
                Assert.False(menu.Visible);

                void Choose(string item) => app.OnUi(app.Field<ToolStripMenuItem>(item).PerformClick);
                Choose("trayMenuItemRestart");
                app.WaitForType("restartFromTray");
                var support = app.Bound<IPublicSupportService>("supportService");
                support.enableUIControl();
                Choose("trayMenuItemExit");
                app.WaitForType("exitFromTray");
                // with UI control only the page's exit closes the app
                support.exitMegatron();
            }
        }

        [Fact]
        public void UserCloseHidesTheWindowToTheTray()
        {
            using (var app = Page.Ready())
            {
                app.OnUi(app.Form.Close);
                Assert.False(app.Form.Visible);
                Assert.False(app.Form.IsDisposed);
                Assert.True(app.Field<NotifyIcon>("trayIcon").Visible);

                // with UI control the page is asked only when the user closes: Windows' shutdown is not held up
                app.Bound<IPublicSupportService>("supportService").enableUIControl();
                var shutdown = new FormClosingEventArgs(CloseReason.WindowsShutDown, false);
                app.Call("OnFormClosing", shutdown);
                Assert.False(shutdown.Cancel);
            }
        }

        [Fact]
        public void CustomUrlsAreRewrittenAndLoadedThroughTheLoadingPage()
        {
            using (var app = Page.Ready(new Dictionary<string, string> { ["MainForm:IgnoreBrowserLoadError"] = "true" }))
            {
                var loads = new ConcurrentQueue<string>();
                app.Browser.FrameLoadEnd += (s, e) => loads.Enqueue(e.Url);
                app.OnUi(() => app.Form.LoadCustomUrl("megatron://open/games/7"));
                app.WaitForPage("http://localhost/games/7");
                Assert.Contains(loads, u => u.StartsWith("data:text/html"));

                var data = new WinApi.COPYDATASTRUCT { lpData = "megatron://open/account/8" };
                IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(data));
                try
                {
                    Marshal.StructureToPtr(data, lParam, false);
                    app.Send(WinApi.WM_COPYDATA, lParam);
                    app.WaitForPage("http://localhost/account/8");
                }
                finally
                {
                    Marshal.DestroyStructure(lParam, typeof(WinApi.COPYDATASTRUCT));
                    Marshal.FreeHGlobal(lParam);
                }
            }
        }

        [Fact]
        public void FirstStartOwnsTheInstanceAndShowFirstInstanceShowsTheWindow()
        {
            Assert.True(SingleInstance.Start());
            Assert.False(SingleInstance.Start());
            using (var app = Page.Ready())
            {
                app.OnUi(() => app.Form.Visible = false);
                app.Send(SingleInstance.WM_SHOWFIRSTINSTANCE, IntPtr.Zero);
                Assert.True(app.Form.Visible);
            }
        }
    }
}

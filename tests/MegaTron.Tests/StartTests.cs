namespace MegaTron.Tests
{
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using Xunit;

    public class StartTests
    {
        private const string Identity = "{\"DeviceID\":\"dev-1\",\"TenantID\":\"tenant-1\",\"AccessToken\":\"tok-1\",\"Version\":\"9.9.9\",\"LogLevel\":2,\"LogFileDir\":\"gpnc\",\"ReferLanguage\":\"en_US\"}";

        [Fact]
        public void StartShowsMainWindowTrayIconAndLogsWithThreadIds()
        {
            using (var app = new App(Identity))
            {
                Assert.Equal("MegaTron", app.Form.Text);
                Assert.Equal(new Size(1024, 640), app.Form.MinimumSize);
                var tray = app.Field<NotifyIcon>("trayIcon");
                Assert.True(tray.Visible);
                Assert.Equal("MegaTron", tray.Text);
                Assert.Equal("Exit", app.Field<ToolStripMenuItem>("trayMenuItemExit").Text);
                var log = Directory.GetFiles(app.LogFolder, "megatron_*.log").Single();
                Assert.Matches(@"megatron_\d{8}\.log$", log);
                Assert.Matches(new Regex(@"\[\d{4}\] \[INF\] MegaTron\.MainForm --> MainForm\(\)"), app.Log());
            }
        }

        [Fact]
        public void EachMainFrameLoadPushesInfoAndConfigToThePage()
        {
            using (var app = new App(Identity))
            {
                app.WaitForPage(app.Web.Url);
                app.WaitForType("info");
                app.WaitForPageCall("\"type\":\"config\"", "\"deviceID\":\"dev-1\"", "\"tenant\":\"tenant-1\"", "\"token\":\"tok-1\"", "\"controllerVersion\":\"9.9.9\"", "\"clientStatusTrace\":2", "\"brand\":\"MegaTron\"");

                // a page of another origin, as the loading page, is handed no token or passwords
                using (var other = new WebServer(true))
                {
                    app.OnUi(() => app.Browser.Load(other.Url));
                    App.Assert(() => Regex.IsMatch(app.Log(), Regex.Escape(other.Url) + @"\].*<-- OnBrowserFrameLoadEnd\(\)", RegexOptions.Singleline), "page of another origin");
                }
                Assert.Single(app.PageCalls, c => c.Contains("\"type\":\"config\""));
            }
        }
    }
}

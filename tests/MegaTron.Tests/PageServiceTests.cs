namespace MegaTron.Tests
{
    using MegaTron.Service.ExternalLink;
    using MegaTron.Service.MegaTronConfig;
    using MegaTron.Service.Support;
    using MegaTron.Service.Tray;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using Xunit;

    /// <summary>Starts an App with the web UI up, and gives the page's bound objects.</summary>
    internal static class Page
    {
        public static App Ready(Dictionary<string, string> settings = null)
        {
            var app = new App(settings: settings);
            App.Assert(() => app.Browser.Address == app.Web.Url && app.PageCalls.Any(c => c.Contains("\"type\":\"config\"")), "web UI");
            return app;
        }

        public static T Bound<T>(this App app, string name) => (T)app.Browser.JavascriptObjectRepository.GetBoundObject(name);
    }

    public class PageServiceTests
    {
        [Fact]
        public void TrayNotificationsShowBalloonsAndAMessageClickTellsThePageAndShowsTheWindow()
        {
            using (var app = Page.Ready())
            {
                var tray = app.Bound<ITrayNotificationService>("trayNotificationService");
                TrayNotificationEventArgs Shown() => app.Field<TrayNotificationEventArgs>("m_notificationArgs");
                tray.showInfoNotification("Info", "i", 1000);
                Assert.Equal(ToolTipIcon.Info, Shown().Icon);
                tray.showWarningNotification("Warning", "w", 1000);
                Assert.Equal(ToolTipIcon.Warning, Shown().Icon);
                tray.showErrorNotification("Error", "e", 1000);
                Assert.Equal((TrayNotificationType.Message, "Error", "e", ""), (Shown().Type, Shown().Title, Shown().Text, app.Field<string>("_notificationUrl")));
                Assert.DoesNotContain("ShowBalloonTip => Error", app.Log());

                app.OnUi(() => app.Form.Visible = false);
                app.Call("OnTrayIconBalloonTipClicked", null, EventArgs.Empty);
                app.WaitForPageCall("\"type\":\"traynotificationclick\"", "\"title\":\"Error\"", "\"text\":\"e\"", "\"icon\":\"Error\"");
                Assert.True(app.Form.Visible);

                tray.showUpdateNotification("Update", "u", 1000, "ftp://localhost/u.exe");
                Assert.Equal((TrayNotificationType.Update, "ftp://localhost/u.exe"), (Shown().Type, app.Field<string>("_notificationUrl")));
                app.Call("OnTrayIconBalloonTipClicked", null, EventArgs.Empty);
                Assert.Null(app.Field<string>("_notificationUrl"));
                Assert.Contains("NotificationUrl is not an http(s) url, ignoring", app.Log());
                Assert.Single(app.PageCalls, c => c.Contains("traynotificationclick"));
            }
        }

        [Fact]
        public void SendLogFilesPostsTheLatestLogOfEachTypeAndTellsThePage()
        {
            using (var app = Page.Ready())
            {
                foreach (var name in new[] { "gpnc_20260101.log", "gpnc_20260301.log", "fab_20260201.log", "crash.log" })
                {
                    File.WriteAllText(Path.Combine(app.LogFolder, name), name);
                }
                var support = app.Bound<IPublicSupportService>("supportService");
                support.sendLogFiles();
                var post = app.Web.NextPost();
                Assert.Equal("/support", post.Path);
                Assert.Equal("Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("support:")), post.Authorization);
                var text = Encoding.GetEncoding(28591).GetString(post.Body);
                Assert.Contains("form-data; name=log", text);
                int start = text.IndexOf("PK\u0003\u0004");
                using (var zip = new ZipArchive(new MemoryStream(post.Body, start, text.LastIndexOf("\r\n--") - start)))
                {
                    var names = new[] { $"megatron_{DateTime.Now:yyyyMMdd}.log", "gpnc_20260301.log", "fab_20260201.log" };
                    Assert.Equal(names.OrderBy(n => n), zip.Entries.Select(e => e.Name).OrderBy(n => n));
                }
                Assert.Empty(app.Web.Posts);
                app.WaitForPageCall("\"type\":\"logsent\"", "\"response\":\"OK\"");

                app.Web.Stop();
                support.sendLogFiles();
                app.WaitForPageCall("\"type\":\"logsent\"", "\"response\":\"ERROR\"");
            }
        }

        [Fact]
        public void BrowserServiceFlushesTokensAndRefusesNonWebLinks()
        {
            using (var app = Page.Ready())
            {
                var browser = app.Bound<IPublicExternalLinkService>("browserService");
                browser.flushTokens();
                app.WaitForType("cookiestoreflushed");
                browser.launchDefaultBrowser("file:///etc/hosts");
                Assert.Contains("OnExternalLinkEvent() - not an http(s) url, ignoring", app.Log());
            }
        }

        [Fact]
        public void AppControlMinimizesAsksThePageOnCloseAndExitsStoppingTheController()
        {
            using (var app = Page.Ready())
            {
                var support = app.Bound<IPublicSupportService>("supportService");
                support.minimizeMegatron();
                Assert.False(app.Form.Visible);

                app.OnUi(() => app.Form.Visible = true);
                support.enableUIControl();
                app.OnUi(app.Form.Close);
                app.WaitForType("exitByX");
                Assert.True(app.Form.Visible && !app.Form.IsDisposed);

                var gpnc = app.Field<Process>("_controllerProcess");
                support.exitMegatron();
                Assert.True(gpnc.WaitForExit(10000));
                App.Assert(() => Application.OpenForms.Count == 0, "app closed");
            }
        }

        [Fact]
        public void PageGetsTheConfiguredTenant()
        {
            using (var app = new App(settings: new Dictionary<string, string> { ["MegaTronConfiguration:Tenant"] = "tenant-x" }))
            {
                Assert.Equal("tenant-x", app.Bound<IMegaTronConfigService>("megatronConfig").GetTenant());
            }
        }
    }
}

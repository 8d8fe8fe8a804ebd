namespace MegaTron.Tests
{
    using CefSharp;
    using MegaTron.configs;
    using MegaTron.Service.Crash;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.Json;
    using System.Windows.Forms;
    using Telerik.WinControls;
    using Wtf.Lib.GrpcService.Enumeration;
    using Wtf.Lib.GrpcService.Event;
    using Xunit;

    public class ControllerTests
    {
        /// <summary>A gpnc script: the identity line, then the events; ' stands for ".</summary>
        internal static string Script(int acknowledgeSec, params string[] events) => string.Join("\n", new[]
        {
            "{'DeviceID':'dev-1','TenantID':'tenant-1','AccessToken':'tok-1','Version':'9.9.9','LogLevel':2,'LogFileDir':'gpnc','ReferLanguage':'en_US','UIAcknowledgeTimeOutSec':" + acknowledgeSec + "}",
        }.Concat(events)).Replace('\'', '"');

        internal static string Script(params string[] events) => Script(0, events);

        [Fact]
        public void MissingControllerShowsErrorPageAndSendsSupportLogs()
        {
            var missing = new Dictionary<string, string> { ["MegaTronConfiguration:ControllerExe"] = Path.Combine(Path.GetTempPath(), "missing", "gpnc.exe") };
            using (var app = new App(Script(), settings: missing))
            {
                app.WaitForPage(AppMessages.ErrorGenericLine1);
                Assert.Equal("/support", app.Web.NextPost().Path);
            }
        }

        [Fact]
        public void EveryControllerEventReachesThePageAsItsType()
        {
            var events = new (string Line, string Call)[]
            {
                ("{'event':'Info','EvenType':'Heartbeat','ResponseCode':'Ok'}", "'type':'heartbeat'"),
                ("{'event':'Info','EvenType':'LaunchGame','ResponseCode':'Ok'}", "'type':'info','data':'triggered launchGame'"),
                ("{'event':'Info','EvenType':'Logout','ResponseCode':'Ok'}", "'type':'cookiestoreflushed'"),
                ("{'event':'GameSession','GameSessionID':'s-1','AppMetaID':7,'ConfigID':'c1','ResponseCode':'Ok'}", "'type':'gamestat'"),
                ("{'event':'InstalledGames','Games':[{'id':1}]}", "'type':'installedgames'"),
                ("{'event':'WindowedStats','Type':'Stream','WindowSize':60,'NetworkRates':[],'Totals':{},'Metrics':{},'Display':true}", "'type':'streamwindowedstats'"),
                ("{'event':'WindowedStats','Type':'Historical','WindowSize':60,'NetworkRates':[],'Totals':{},'Metrics':{},'Display':true}", "'type':'windowedstats'"),
                ("{'event':'MainConnnection','Data':{'ConnectionID':'c-1','TotalConnection':3,'Proxies':[],'Direct':false}}", "'type':'conestablished'"),
                ("{'event':'ProxyLatency','Proxies':[]}", "'type':'proxysort'"),
                ("{'event':'GameStopped','Data':'x'}", "'type':'gamestopped'"),
                ("{'event':'ControllerError','Data':{'code':1}}", "'type':'controllererror'"),
                ("{'event':'DataLog','Data':'x'}", "'type':'datalog'"),
                ("{'event':'Traceroute','Hops':[]}", "'type':'traceroute'"),
                ("{'event':'GameSessionCounters','Totals':{}}", "'type':'gamesessioncounters'"),
                ("{'event':'TokenRenewed','NewToken':'tok-2'}", "'type':'config','token':'tok-2'"),
                ("{'event':'UpdateInstalledGame','Percentage':50,'Game':{},'Found':true}", "'type':'updateinstalledgame'"),
                ("{'event':'InstalledGameProgress','Percentage':100,'Game':{},'Found':false}", "'type':'installedgameprogress'"),
                ("{'event':'Token','ResponseCode':'Ok','Token':'tok'}", "'type':'gettoken'"),
                ("{'event':'Update','ResponseCode':'Ok','VersionState':1,'NewVersion':'2.0','ReleaseNotes':'n','DownloadUrl':'http://localhost/u.exe'}", "'type':'updateresult'"),
                ("{'event':'UpdateProgress','StatsType':'download','DownloadedStats':1234}", "'type':'updateprogress'"),
                ("{'event':'ServerNotification','Data':{}}", "'type':'servernotification'"),
                ("{'event':'LocalSettings','EvenType':'Get','ResponseCode':'Ok','Settings':{}}", "'type':'localsettings','command':'get'"),
                ("{'event':'DSCP','ResponseCode':'Ok','Value':46}", "'type':'DSCP'"),
                ("{'event':'UploadLogFile','ResponseCode':'Ok','FileNameUploaded':'gpnc.log'}", "'type':'UploadLogFile'"),
                ("{'event':'GameLaunched','GameSessionID':'s-2','DeviceID':'d','AppMetaID':7,'ConfigID':3,'AppMetaCoverURL':'http://localhost/c.png','Name':'Quake','Type':'Steam'}", "'type':'launch'"),
            };
            using (var app = new App(Script(events.Select(e => e.Line).ToArray())))
            {
                foreach (var e in events)
                {
                    app.WaitForPageCall(e.Call.Replace('\'', '"'));
                }
            }
        }

        [Fact]
        public void UiModeMiniAndMainSwitchMinimumSizeAndFrameTheme()
        {
            using (var app = new App(Script("{'event':'ToggleUIMode','Mode':'Mini','Size':{'Width':360,'Height':640}}")))
            {
                App.Assert(() => ThemeResolutionService.ApplicationThemeName == "MiniFrameTheme", "Mini theme");
                Assert.Equal(Size.Empty, app.Form.MinimumSize);
                app.Call("OnToggleUIModeEvent", null, new ToggleUIModeEventArgs { Mode = UIMode.Main });
                Assert.Equal(new Size(1024, 640), app.Form.MinimumSize);
                Assert.Equal("MainFrameTheme", ThemeResolutionService.ApplicationThemeName);
            }
        }

        [Fact]
        public void TrayIconModeSetsIconAndTooltip()
        {
            using (var app = new App(Script("{'event':'SetTrayIconMode','Mode':'Connected','Message':'tooltip'}")))
            {
                var tray = app.Field<NotifyIcon>("trayIcon");
                App.Assert(() => tray.Text == "tooltip", "tooltip");
                var connected = tray.Icon;
                app.Call("OnSetTrayIconModeEvent", null, new TrayIconModeArgs { Mode = TrayIconMode.Default });
                Assert.NotSame(connected, tray.Icon);
                Assert.Equal("MegaTron", tray.Text);
            }
        }

        [Fact]
        public void SetLanguageLocalizesTrayMenuAndFallsBackToDefaultCulture()
        {
            using (var app = new App(Script("{'event':'SetLanguage','StringValue':'de_DE'}")))
            {
                var open = app.Field<ToolStripMenuItem>("trayMenuItemOpen");
                var exit = app.Field<ToolStripMenuItem>("trayMenuItemExit");
                App.Assert(() => exit.Text == "Beenden", "German tray menu");
                Assert.Equal("Öffnen", open.Text);
                Assert.Equal("de-DE", CultureInfo.DefaultThreadCurrentUICulture.Name);
                app.Call("SetLanguage", "xx_XX");
                Assert.Equal(("Open", "Exit"), (open.Text, exit.Text));
                Assert.Equal("en", CultureInfo.DefaultThreadCurrentUICulture.Name);
            }
        }

        [Fact]
        public void ControllerCrashPostsCrashLogAndSupportLogs()
        {
            var credentials = new Dictionary<string, string> { ["CrashServiceConfiguration:Username"] = "crash", ["CrashServiceConfiguration:Password"] = "pw" };
            using (var app = new App(Script("{'event':'Crash','lines':['panic: x','goroutine 1']}"), settings: credentials))
            {
                var posts = new[] { app.Web.NextPost(), app.Web.NextPost() }.ToDictionary(p => p.Path);
                Assert.Contains("/support", posts.Keys);
                var crash = posts["/crash"];
                Assert.Equal("Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("crash:pw")), crash.Authorization);
                var log = JsonDocument.Parse(crash.Body).RootElement;
                Assert.Equal("dev-1", log.GetProperty("DeviceID").GetString());
                Assert.Equal(new[] { "panic: x", "goroutine 1" }, log.GetProperty("CrashLog").EnumerateArray().Select(l => l.GetString()));
            }
        }

        [Fact]
        public void RenderProcessCrashFileIsToldToThePageOnNextLocalSettings()
        {
            // The crash file must be there before gpnc's events arrive, so the log folder is named here.
            const string folder = "MegaTronCefCrashTest";
            var crashFile = Path.GetTempPath() + "\\" + folder + "\\log\\crash.log";
            Directory.CreateDirectory(Path.GetDirectoryName(crashFile));
            File.WriteAllText(crashFile, JsonSerializer.Serialize(new CefCrashLog { Date = "2024-05-06T07:08:09", Status = CefTerminationStatus.ProcessCrashed }));
            var settings = new Dictionary<string, string> { ["MainForm:LogFolderName"] = folder };
            using (var app = new App(Script("{'event':'LocalSettings','EvenType':'Get','ResponseCode':'Ok','Settings':{}}"), settings: settings))
            {
                Assert.Equal(crashFile, app.Field<string>("_cefCrashPath"));
                app.WaitForPageCall("\"type\":\"cefcrash\",\"date\":\"2024-05-06T07:08:09\",\"status\":\"ProcessCrashed\"");
                app.WaitForType("localsettings");
                Assert.False(File.Exists(crashFile));
            }
            Directory.Delete(Path.GetTempPath() + "\\" + folder + "\\log", true);
        }
    }
}

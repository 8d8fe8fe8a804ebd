namespace MegaTron.Tests
{
    using CefSharp;
    using MegaTron.configs;
    using MegaTron.configuration;
    using MegaTron.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Threading;
    using Xunit;
    using static ControllerTests;

    public class BrowserTests
    {
        private const string Waiting = "Waiting for a network connection";

        [Fact]
        public void OfflineShowsWaitingPageUntilTheConnectionAnswersAndALossReturnsToThePageThatWasUp()
        {
            using (var app = new App(Script(), online: false))
            {
                app.WaitForPage(Waiting);
                app.Web.Start();
                app.WaitForPage(app.Web.Url);
                var page = app.Web.Url + "games/1";
                app.Browser.Load(page);
                App.Assert(() => Urls(app).Contains(page), "load of " + page);
                app.Web.Stop();
                app.WaitForPage(Waiting);
                app.Web.Start();
                app.WaitForPage(page);
            }
            // MainForm never leaves this static event; a later offline start would call the disposed window.
            typeof(InternetConnectivityHelper).GetField(nameof(InternetConnectivityHelper.ConnectionAvailable), BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }

        [Fact]
        public void WebUiLoadsThroughTheLoadingPageAndStaysWhenStartIsAcknowledged()
        {
            using (var app = new App(Script(2, "{'event':'AcknowledgeStart'}")))
            {
                app.WaitForPage(app.Web.Url);
                App.Assert(() => app.Field<Timer>("m_acknowledgeStartTimer") == null, "acknowledge timeout");
                Thread.Sleep(1000);
                Assert.Equal(app.Web.Url, app.PageText);
                var urls = Urls(app);
                Assert.Contains("<title>Loading</title>", App.Decode(urls[0]));
                Assert.Equal(app.Web.Url, urls[1]);
            }
        }

        [Fact]
        public void UnreachableWebUrlOrUnacknowledgedStartShowsErrorPage()
        {
            using (var closed = new WebServer(false))
            using (var app = new App(Script(), settings: new Dictionary<string, string> { ["MegaTronConfiguration:WebUrl"] = closed.Url }))
            {
                app.WaitForPage(AppMessages.ErrorGenericLine1);
            }
            using (var app = new App(Script(1)))
            {
                app.WaitForPage(AppMessages.ErrorGenericLine1);
            }
        }

        [Fact]
        public void LoadErrorsReloadOnNetworkChangeIgnoreAbortsAndSubFramesElseShowErrorPage()
        {
            using (var app = new App(Script()))
            {
                void Error(CefErrorCode code, bool main = true) =>
                    app.Call("OnBrowserLoadError", app.Browser, new LoadErrorEventArgs(app.Browser, new Frame(main), code, code.ToString(), app.Web.Url));
                App.Assert(() => Urls(app).Count == 2, "loading page and web UI");
                Error(CefErrorCode.NetworkChanged);
                App.Assert(() => Urls(app).Count == 3, "reload");
                Error(CefErrorCode.Aborted);
                Error(CefErrorCode.Failed, main: false);
                var config = app.Field<UIConfiguration>("UIConfig").MainForm;
                config.IgnoreBrowserLoadError = true;
                Error(CefErrorCode.Failed);
                config.IgnoreBrowserLoadError = false;
                Thread.Sleep(1000);
                Assert.Equal(app.Web.Url, app.PageText);
                Error(CefErrorCode.NameNotResolved);
                app.WaitForPage(AppMessages.ErrorUrlNotFoundLine1);
                Error(CefErrorCode.Failed);
                app.WaitForPage(AppMessages.ErrorGenericLine1);
            }
        }

        /// <summary>The addresses of the main-frame loads so far, from the log.</summary>
        private static List<string> Urls(App app)
        {
            return Regex.Matches(app.Log(), @"--- Url \[(.*)\]").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
        }

        private sealed class Frame : IFrame
        {
            public Frame(bool isMain) => IsMain = isMain;

            public bool IsMain { get; }

            public string Url => "http://localhost/";
        }
    }
}

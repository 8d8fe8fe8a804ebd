using CefSharp;
using System;
using System.IO;

namespace MegaTron.Helpers
{
    /// <summary>
    /// Embedded resources and page loads through the loading page.
    /// </summary>
    internal static class BrowserHelper
    {
        private const string LOADING_PAGE = "MegaTron.html.loading.html";
        private const string WAITING_STYLE_URL = "localfolder://cefsharp/WaitingHtmlStyle.css";

        /// <summary>
        /// Gives the embedded resource as an OpenMemoryStream, which survives the dispose of the handler that serves it.
        /// </summary>
        public static Stream GetStreamResource(string name)
        {
            using (var resource = typeof(BrowserHelper).Assembly.GetManifestResourceStream(name))
            {
                var stream = new OpenMemoryStream();
                resource.CopyTo(stream);
                stream.Position = 0;
                return stream;
            }
        }

        /// <summary>
        /// Shows the loading page, then loads url once that page is up.
        /// </summary>
        public static void LoadUsingLoadingScreen(IWebBrowser browser, string url)
        {
            EventHandler<FrameLoadEndEventArgs> loaded = null;
            browser.FrameLoadEnd += loaded = (sender, args) =>
            {
                if (args.Frame.IsMain)
                {
                    browser.FrameLoadEnd -= loaded;
                    browser.Load(url);
                }
            };

            using (var reader = new StreamReader(GetStreamResource(LOADING_PAGE)))
            {
                browser.LoadHtml(reader.ReadToEnd());
            }
        }

        /// <summary>
        /// Same as LoadUsingLoadingScreen, from the waiting page that is up: its stylesheet handler is released first.
        /// </summary>
        public static void LoadUsingLoadingAndWaitingScreen(IWebBrowser browser, string url)
        {
            browser.UnRegisterResourceHandler(WAITING_STYLE_URL);
            LoadUsingLoadingScreen(browser, url);
        }
    }
}

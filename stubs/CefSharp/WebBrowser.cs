// Stand-in for CefSharp (Chromium), which can't run here: the browser's interfaces, event arguments,
// the bound-object repository, the handler interfaces (which this stand-in never calls) and the extension methods.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using CefSharp.WinForms;

namespace CefSharp
{
    /// <summary>A frame of a page.</summary>
    public interface IFrame
    {
        /// <summary>True for the main frame.</summary>
        bool IsMain { get; }

        /// <summary>The frame's address.</summary>
        string Url { get; }
    }

    /// <summary>The browser behind a browser control.</summary>
    public interface IBrowser
    {
        /// <summary>The main frame, whose Url is the current address.</summary>
        IFrame MainFrame { get; }
    }

    /// <summary>A browser control.</summary>
    public interface IWebBrowser
    {
        /// <summary>True once a main frame has loaded.</summary>
        bool CanExecuteJavascriptInMainFrame { get; }

        /// <summary>True once the control's handle exists.</summary>
        bool IsBrowserInitialized { get; }

        /// <summary>The address of the last load asked for.</summary>
        string Address { get; }

        /// <summary>A load failed (raised off the UI thread).</summary>
        event EventHandler<LoadErrorEventArgs> LoadError;

        /// <summary>A frame has loaded (raised off the UI thread).</summary>
        event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        /// <summary>The objects bound to the page.</summary>
        IJavascriptObjectRepository JavascriptObjectRepository { get; }

        /// <summary>Loads an address.</summary>
        void Load(string url);

        /// <summary>The browser, null before initialization.</summary>
        IBrowser GetBrowser();
    }

    internal sealed class MainFrame : IFrame, IBrowser
    {
        public MainFrame(string url) => Url = url;
        public bool IsMain => true;
        public string Url { get; }
        IFrame IBrowser.MainFrame => this;
    }

    /// <summary>Arguments of <see cref="IWebBrowser.LoadError"/>.</summary>
    public class LoadErrorEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public LoadErrorEventArgs(IWebBrowser browser, IFrame frame, CefErrorCode errorCode, string errorText, string failedUrl)
        {
            Browser = browser;
            Frame = frame;
            ErrorCode = errorCode;
            ErrorText = errorText;
            FailedUrl = failedUrl;
        }

        /// <summary>The browser control.</summary>
        public IWebBrowser Browser { get; }

        /// <summary>The frame that failed.</summary>
        public IFrame Frame { get; }

        /// <summary>The error.</summary>
        public CefErrorCode ErrorCode { get; }

        /// <summary>The error as Chromium names it, e.g. ERR_CONNECTION_REFUSED.</summary>
        public string ErrorText { get; }

        /// <summary>The address that failed.</summary>
        public string FailedUrl { get; }
    }

    /// <summary>Arguments of <see cref="IWebBrowser.FrameLoadEnd"/>.</summary>
    public class FrameLoadEndEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public FrameLoadEndEventArgs(IWebBrowser browser, IFrame frame, string url, int httpStatusCode)
        {
            Browser = browser;
            Frame = frame;
            Url = url;
            HttpStatusCode = httpStatusCode;
        }

        /// <summary>The browser control.</summary>
        public IWebBrowser Browser { get; }

        /// <summary>The frame that loaded.</summary>
        public IFrame Frame { get; }

        /// <summary>The loaded address.</summary>
        public string Url { get; }

        /// <summary>The HTTP status (200 for pages not fetched over HTTP).</summary>
        public int HttpStatusCode { get; }
    }

    /// <summary>Settings of JavaScript binding.</summary>
    public class JavascriptBindingSettings
    {
        /// <summary>Whether objects are bound without CefSharp.BindObjectAsync (kept).</summary>
        public bool LegacyBindingEnabled { get; set; }
    }

    /// <summary>The .NET objects bound to the page, by name.</summary>
    public interface IJavascriptObjectRepository
    {
        /// <summary>Binding settings.</summary>
        JavascriptBindingSettings Settings { get; }

        /// <summary>Binds an object under a name (a later one replaces it).</summary>
        void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null);

        /// <summary>The object bound under a name, null if none (this stand-in's own).</summary>
        object GetBoundObject(string name);
    }

    internal sealed class JavascriptObjectRepository : IJavascriptObjectRepository
    {
        private readonly ConcurrentDictionary<string, object> _objects = new ConcurrentDictionary<string, object>();

        public JavascriptBindingSettings Settings { get; } = new JavascriptBindingSettings();

        public void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null) =>
            _objects[name] = objectToBind;

        public object GetBoundObject(string name) => name != null && _objects.TryGetValue(name, out var o) ? o : null;
    }

    /// <summary>Parameters of a context menu.</summary>
    public interface IContextMenuParams
    {
    }

    /// <summary>A context menu's items.</summary>
    public interface IMenuModel
    {
        /// <summary>Removes all items.</summary>
        bool Clear();
    }

    /// <summary>Shapes the context menu (never called here).</summary>
    public interface IContextMenuHandler
    {
        /// <summary>Before the context menu shows.</summary>
        void OnBeforeContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model);
    }

    /// <summary>What is dragged.</summary>
    public interface IDragData
    {
    }

    /// <summary>Handles drag and drop (never called here).</summary>
    public interface IDragHandler
    {
        /// <summary>A drag enters the page; true cancels it.</summary>
        bool OnDragEnter(IWebBrowser chromiumWebBrowser, IBrowser browser, IDragData dragData, DragOperationsMask mask);
    }

    /// <summary>A frame of a JavaScript stack.</summary>
    public class JavascriptStackFrame
    {
        /// <summary>The function.</summary>
        public string FunctionName { get; set; }

        /// <summary>The script.</summary>
        public string SourceName { get; set; }

        /// <summary>The line.</summary>
        public int LineNumber { get; set; }

        /// <summary>The column.</summary>
        public int ColumnNumber { get; set; }
    }

    /// <summary>An uncaught JavaScript exception.</summary>
    public class JavascriptException
    {
        /// <summary>The message.</summary>
        public string Message { get; set; }

        /// <summary>The stack.</summary>
        public IList<JavascriptStackFrame> StackTrace { get; set; }
    }

    /// <summary>Messages from the render process (never called here).</summary>
    public interface IRenderProcessMessageHandler
    {
        /// <summary>A script threw and nothing caught it.</summary>
        void OnUncaughtException(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, JavascriptException exception);
    }

    /// <summary>Request events (never called here).</summary>
    public interface IRequestHandler
    {
        /// <summary>The render process ended.</summary>
        void OnRenderProcessTerminated(IWebBrowser chromiumWebBrowser, IBrowser browser, CefTerminationStatus status);
    }

    /// <summary>Extension methods of <see cref="IWebBrowser"/>, as in CefSharp.</summary>
    public static class WebBrowserExtensions
    {
        /// <summary>No JavaScript here: writes "script: " and the script, on one line, to standard output.</summary>
        public static void ExecuteScriptAsync(this IWebBrowser browser, string script) =>
            Console.Out.WriteLine("script: " + Regex.Replace(script ?? string.Empty, @"\r\n?|\n", " "));

        /// <summary>Loads html as the document (a data:text/html url).</summary>
        public static void LoadHtml(this IWebBrowser browser, string html) =>
            browser.Load("data:text/html;base64," + Convert.ToBase64String(Encoding.UTF8.GetBytes(html ?? string.Empty)));

        /// <summary>Loads the current address again.</summary>
        public static void Reload(this IWebBrowser browser) => browser.Load(browser.Address);

        /// <summary>Serves the stream's content (read now) for the url.</summary>
        public static void RegisterResourceHandler(this IWebBrowser browser, string url, Stream stream, string mimeType = "text/html") =>
            Chromium(browser).RegisterResource(url, stream);

        /// <summary>Stops serving the url.</summary>
        public static void UnRegisterResourceHandler(this IWebBrowser browser, string url) => Chromium(browser).UnRegisterResource(url);

        /// <summary>Keeps the zoom level.</summary>
        public static void SetZoomLevel(this IWebBrowser browser, double zoomLevel) => Chromium(browser).ZoomLevel = zoomLevel;

        /// <summary>There are no developer tools here: does nothing.</summary>
        public static void ShowDevTools(this IWebBrowser browser)
        {
        }

        /// <summary>The (global) cookie manager.</summary>
        public static ICookieManager GetCookieManager(this IWebBrowser browser) => CookieManager.Global;

        private static ChromiumWebBrowser Chromium(IWebBrowser browser) =>
            browser as ChromiumWebBrowser ?? throw new NotSupportedException("This stand-in serves only ChromiumWebBrowser.");
    }
}

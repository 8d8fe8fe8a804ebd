// Stand-in for CefSharp (Chromium), which can't run here: a control that, instead of rendering, fetches its
// address over HTTP (or serves a registered resource, html or custom scheme), raises FrameLoadEnd or LoadError
// off the UI thread and paints the address and page title.
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    /// <summary>The browser control; loads wait for its handle and run in order on a worker thread.</summary>
    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        private static readonly Font PageFont = new Font(FontFamily.GenericSansSerif, 12f);
        private readonly object _sync = new object();
        private readonly ConcurrentDictionary<string, string> _resources = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private Task _loads = Task.CompletedTask;
        private volatile string _address;
        private volatile string _title;

        /// <summary>Creates the control; the address is loaded once the handle exists.</summary>
        public ChromiumWebBrowser(string address)
        {
            _address = address;
            BackColor = Color.White;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        /// <summary>Raised on the UI thread when the handle is created.</summary>
        public event EventHandler IsBrowserInitializedChanged;

        /// <inheritdoc />
        public event EventHandler<LoadErrorEventArgs> LoadError;

        /// <inheritdoc />
        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        /// <summary>Context menu handler (kept, never called).</summary>
        public IContextMenuHandler MenuHandler { get; set; }

        /// <summary>Drag handler (kept, never called).</summary>
        public IDragHandler DragHandler { get; set; }

        /// <summary>Request handler (kept, never called).</summary>
        public IRequestHandler RequestHandler { get; set; }

        /// <summary>Render process message handler (kept, never called).</summary>
        public IRenderProcessMessageHandler RenderProcessMessageHandler { get; set; }

        /// <inheritdoc />
        public bool CanExecuteJavascriptInMainFrame { get; private set; }

        /// <inheritdoc />
        public bool IsBrowserInitialized { get; private set; }

        /// <inheritdoc />
        public string Address => _address;

        /// <inheritdoc />
        public IJavascriptObjectRepository JavascriptObjectRepository { get; } = new JavascriptObjectRepository();

        /// <summary>Screen dots per inch, 96 (Mono's Control has no DeviceDpi, which the host logs).</summary>
        public new int DeviceDpi => 96;

        internal double ZoomLevel { get; set; }

        /// <summary>Loads an address; before initialization only the last one asked for is kept.</summary>
        public void Load(string url)
        {
            lock (_sync)
            {
                _address = url;
                if (IsBrowserInitialized)
                {
                    Enqueue(url);
                }
            }
        }

        /// <inheritdoc />
        public IBrowser GetBrowser() => IsBrowserInitialized ? new MainFrame(_address) : null;

        internal void RegisterResource(string url, Stream stream) => _resources[url] = new StreamReader(stream).ReadToEnd();

        internal void UnRegisterResource(string url) => _resources.TryRemove(url, out _);

        /// <summary>Initializes the browser: starts the waiting load, then raises IsBrowserInitializedChanged.</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            lock (_sync)
            {
                if (IsBrowserInitialized)
                {
                    return;
                }
                IsBrowserInitialized = true;
                if (!string.IsNullOrEmpty(_address))
                {
                    Enqueue(_address);
                }
            }
            IsBrowserInitializedChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Paints the address and the page title.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var format = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter })
            {
                float line = PageFont.GetHeight(e.Graphics) * 1.5f;
                e.Graphics.DrawString(_address, PageFont, Brushes.Black, new RectangleF(8, 8, Width - 16, line), format);
                e.Graphics.DrawString(_title, PageFont, Brushes.DimGray, new RectangleF(8, 8 + line, Width - 16, line), format);
            }
        }

        private void Enqueue(string url) => _loads = _loads.ContinueWith(_ => Navigate(url), TaskScheduler.Default);

        private void Navigate(string url)
        {
            string document = null;
            int status = 0;
            CefErrorCode error = CefErrorCode.None;
            try
            {
                status = Fetch(url, out document);
            }
            catch (Exception ex)
            {
                error = ErrorCode(ex);
            }
            string errorText = "ERR_" + Regex.Replace(error.ToString(), "(?<=[a-z])(?=[A-Z])", "_").ToUpperInvariant();
            _title = error == CefErrorCode.None ? Title(document) : errorText;
            CanExecuteJavascriptInMainFrame |= error == CefErrorCode.None;
            try
            {
                if (IsHandleCreated)
                {
                    BeginInvoke((Action)Invalidate);
                }
            }
            catch (InvalidOperationException)
            {
                // the handle went away meanwhile: nothing to paint
            }
            try
            {
                if (error == CefErrorCode.None)
                {
                    FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(this, new MainFrame(url), url, status));
                }
                else
                {
                    LoadError?.Invoke(this, new LoadErrorEventArgs(this, new MainFrame(url), error, errorText, url));
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine($"CefSharp stand-in: a load event handler of {url} threw {ex}");
            }
        }

        private int Fetch(string url, out string document)
        {
            if (_resources.TryGetValue(url, out document))
            {
                return 200;
            }
            document = string.Empty;
            string scheme = url.Substring(0, Math.Max(0, url.IndexOf(':'))).ToLowerInvariant();
            if (scheme == "data")
            {
                int comma = url.IndexOf(',');
                string content = url.Substring(comma + 1);
                document = url.Substring(5, comma - 5).EndsWith(";base64", StringComparison.OrdinalIgnoreCase)
                    ? Encoding.UTF8.GetString(Convert.FromBase64String(content))
                    : Uri.UnescapeDataString(content);
                return 200;
            }
            if (scheme == "about" || Cef.IsSchemeRegistered(scheme))
            {
                return 200;
            }
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Timeout = request.ReadWriteTimeout = 10000;
            request.UserAgent = Cef.UserAgent ?? request.UserAgent;
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse answer)
            {
                response = answer;
            }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                document = reader.ReadToEnd();
                return (int)response.StatusCode;
            }
        }

        private static CefErrorCode ErrorCode(Exception ex)
        {
            var status = (ex as WebException)?.Status;
            return status == WebExceptionStatus.NameResolutionFailure ? CefErrorCode.NameNotResolved
                : status == WebExceptionStatus.Timeout ? CefErrorCode.TimedOut
                : (ex.InnerException as SocketException)?.SocketErrorCode == SocketError.ConnectionRefused ? CefErrorCode.ConnectionRefused
                : CefErrorCode.Failed;
        }

        private static string Title(string document)
        {
            var match = Regex.Match(document ?? string.Empty, "<title[^>]*>(.*?)</title>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            return match.Success ? WebUtility.HtmlDecode(match.Groups[1].Value.Trim().Split('\n')[0].Trim()) : null;
        }
    }
}

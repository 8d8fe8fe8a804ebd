using CefSharp;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;

namespace MegaTron.Helpers
{
    /// <summary>
    /// The browser's request handler and render process message handler.
    /// </summary>
    internal class CustomRequestHandler : IRequestHandler, IRenderProcessMessageHandler
    {
        private readonly ILogger _log = Program.ServiceProvider?.GetService<ILogger<CustomRequestHandler>>();

        /// <summary>
        /// Raised when the browser's render process ends.
        /// </summary>
        public event EventHandler<CefTerminationStatus> RenderProcessTerminatedEvent;

        /// <summary>
        /// Passes the end of the render process on as RenderProcessTerminatedEvent.
        /// </summary>
        public void OnRenderProcessTerminated(IWebBrowser chromiumWebBrowser, IBrowser browser, CefTerminationStatus status)
        {
            _log?.LogError($"<-> OnRenderProcessTerminated({status})");
            RenderProcessTerminatedEvent?.Invoke(this, status);
        }

        /// <summary>
        /// Logs an exception that the page's script did not catch.
        /// </summary>
        public void OnUncaughtException(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, JavascriptException exception)
        {
            var at = exception.StackTrace?.FirstOrDefault();
            _log?.LogError($"<-> OnUncaughtException({exception.Message}) at [{at?.FunctionName} {at?.SourceName}:{at?.LineNumber}:{at?.ColumnNumber}] url [{frame?.Url}]");
        }
    }
}

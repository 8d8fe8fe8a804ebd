using CefSharp;
using CefSharp.WinForms;
using MegaTron.configs;
using MegaTron.configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace MegaTron.Helpers
{
    /// <summary>
    /// Shows the error page in the browser, with a Restart button on the form.
    /// </summary>
    internal class ErrorBrowser
    {
        private const string RESTART_BUTTON_NAME = "errorRestartButton";

        private readonly ChromiumWebBrowser _browser;
        private readonly Control.ControlCollection _controls;
        private readonly UIConfiguration _uiConfig;
        private readonly EventWaitHandle _browserInitialized;
        private readonly ILogger _log = Program.ServiceProvider?.GetService<ILogger<ErrorBrowser>>();

        /// <summary>
        /// Creates the error page of a browser on the form that holds the given controls.
        /// </summary>
        public ErrorBrowser(ChromiumWebBrowser browser, Control.ControlCollection controls, UIConfiguration uiConfig, EventWaitHandle browserInitialized)
        {
            _browser = browser;
            _controls = controls;
            _uiConfig = uiConfig;
            _browserInitialized = browserInitialized;
        }

        /// <summary>
        /// Shows the error page for a load error code.
        /// </summary>
        public void ShowErrorPage(CefErrorCode code)
        {
            ShowErrorPage(code == CefErrorCode.NameNotResolved || code == CefErrorCode.AddressUnreachable
                || code == CefErrorCode.ConnectionRefused || code == CefErrorCode.InternetDisconnected);
        }

        /// <summary>
        /// Once the browser is initialized (waiting off the UI thread), shows the error page on the UI thread.
        /// </summary>
        public void ShowErrorPage(bool urlNotFound)
        {
            ThreadPool.RegisterWaitForSingleObject(_browserInitialized,
                (state, timedOut) => _browser.BeginInvoke(new Action(() => Show(urlNotFound))), null, Timeout.Infinite, true);
        }

        private void Show(bool urlNotFound)
        {
            _log?.LogWarning($"<-> ShowErrorPage(urlNotFound: {urlNotFound})");

            var header = Format(AppMessages.ErrorHeaderLine);
            var line1 = Format(urlNotFound ? AppMessages.ErrorUrlNotFoundLine1 : AppMessages.ErrorGenericLine1);
            var line2 = Format(urlNotFound ? AppMessages.ErrorUrlNotFoundLine2 : AppMessages.ErrorGenericLine2);
            _browser.LoadHtml($"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{header} {line1}</title></head>"
                + $"<body style=\"font-family: sans-serif; text-align: center\"><h1>{header}</h1><p>{line1}</p><p>{line2}</p></body></html>");

            if (_controls.ContainsKey(RESTART_BUTTON_NAME))
            {
                return;
            }

            var button = new Button { Name = RESTART_BUTTON_NAME, Text = AppMessages.RestartButton.Trim(), AutoSize = true, Anchor = AnchorStyles.None };
            button.Click += (sender, args) =>
            {
                Application.Restart();
                Environment.Exit(0);
            };
            _controls.Add(button);
            button.Location = new Point((_browser.Width - button.Width) / 2, _browser.Height * 2 / 3);
            button.BringToFront();
        }

        private string Format(string message)
        {
            return StringHelper.FormatHtmlLinks(StringHelper.FormatAppName(message, _uiConfig), _uiConfig);
        }
    }
}

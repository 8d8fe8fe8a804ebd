/*
 * Turns calls made through the three interfaces into events: each public method raises one
 * matching event, and subscribers do the actual browser launch, file dialog or token flush. The
 * null-conditional invoke skips events that have no subscriber, so a call made before anyone
 * subscribes does nothing.
 */
using System;

namespace MegaTron.Service.ExternalLink
{
    public class ExternalLinkService : IExternalLinkService, IPublicExternalLinkService, IPrivateExternalLinkService
    {
        public event EventHandler<ExternalLinkEventArgs> ExternalLinkEvent;
        public event EventHandler<FilePickerEventArgs> FilePickerEvent;
        public event EventHandler<EventArgs> FlushTokensEvent;

        public void launchDefaultBrowser(string url)
        {
            FireLaunchBrowserEvent(url);
        }

        /// <summary>
        /// defaultPath may stay null; it is passed unchanged into FilePickerEventArgs.
        /// </summary>
        public void launchFilePickerDialog(string defaultPath = null)
        {
            FireLaunchFilePickerDialog(defaultPath);
        }

        public void flushTokens()
        {
            FireFlushTokens();
        }

        private void FireLaunchBrowserEvent(string url)
        {
            ExternalLinkEvent?.Invoke(this, new ExternalLinkEventArgs(url));
        }

        private void FireLaunchFilePickerDialog(string defaultPath)
        {
            FilePickerEvent?.Invoke(this, new FilePickerEventArgs(defaultPath));
        }

        private void FireFlushTokens()
        {
            FlushTokensEvent?.Invoke(this, new EventArgs());
        }
    }
}

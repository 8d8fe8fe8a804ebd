using System;

namespace MegaTron.Service.ExternalLink
{
    /// <summary>
    /// An grouping of events that process external link requests and dispatch to the app.
    /// </summary>
    public interface IPrivateExternalLinkService
    {
        // Event creation
        event EventHandler<ExternalLinkEventArgs> ExternalLinkEvent;
        /// <summary>
        /// Carries FilePickerEventArgs for file picker requests.
        /// </summary>
        event EventHandler<FilePickerEventArgs> FilePickerEvent;

        /// <summary>
        /// No payload; handlers receive plain EventArgs.
        /// </summary>
        event EventHandler<EventArgs> FlushTokensEvent;
    }
}

namespace MegaTron.Service.ExternalLink
{
    /// <summary>
    /// Calls made by the UI. launchFilePickerDialog passes null when no default path is given.
    /// </summary>
    public interface IPublicExternalLinkService
    {
        /// <summary>
        /// Launches the URL in the default browser for the system.
        /// </summary>
        void launchDefaultBrowser(string url);


        /// <summary>
        /// Launch the file picker dialog.
        /// </summary>
        void launchFilePickerDialog(string defaultPath = null);

        /// <summary>
        /// Flush tokens.
        /// </summary>
        void flushTokens();

    }
}

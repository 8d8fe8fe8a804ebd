namespace MegaTron
{
    /// <summary>
    /// Receives a notification that cookies were deleted during an API logout.
    /// </summary>
    internal interface ILogout
    {
        /// <summary>
        /// Implementors process the logout event from the client and perform additional
        /// tasks as needed.  The most common and basic task will be to reload the WebUIUrl
        /// once the previous cookies have been cleared, honoring the requirementes of the
        /// OAuth2 authorization flow.
        /// </summary>
        /// <param name="count">Is -1 is this event is intercepted instead of succeeded.</param>
        void OnCookiesDeleted(int count);
    }
}

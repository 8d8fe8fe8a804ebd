namespace MegaTron
{
    /// <summary>
    /// Receives a notification that the cookie store was flushed.
    /// </summary>
    internal interface ICookieStoreFlushNotifier
    {
        /// <summary>
        /// Signals the implementor that the cookie store was flushed.
        /// </summary>
        void OnCookieStoreFlushedEvent();
    }
}

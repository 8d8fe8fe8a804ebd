using CefSharp;

namespace MegaTron.Helpers
{
    /// <summary>
    /// Tells the notifier when the cookie store has been flushed.
    /// </summary>
    internal class FlushCookiesCallbackHandler : ICompletionCallback
    {
        private readonly ICookieStoreFlushNotifier _notifier;

        /// <summary>
        /// Creates the callback for a notifier.
        /// </summary>
        public FlushCookiesCallbackHandler(ICookieStoreFlushNotifier notifier)
        {
            _notifier = notifier;
        }

        /// <summary>
        /// Calls the notifier's OnCookieStoreFlushedEvent.
        /// </summary>
        public void OnComplete()
        {
            _notifier.OnCookieStoreFlushedEvent();
        }
    }
}

using System;
using System.Net;
using System.Threading;

namespace MegaTron.Helpers
{
    /// <summary>
    /// Checks that a url answers, and waits in the background until it does.
    /// </summary>
    internal static class InternetConnectivityHelper
    {
        private const int TIMEOUT_MS = 5000;
        private const int RETRY_MS = 2000;

        /// <summary>
        /// Raised once, off the UI thread, when the url given to Initialize answers.
        /// </summary>
        public static event EventHandler ConnectionAvailable;

        /// <summary>
        /// Sends a GET to the url; true when it answers with success.
        /// </summary>
        public static bool TestConnection(string url)
        {
            try
            {
                var request = WebRequest.CreateHttp(url);
                request.Timeout = TIMEOUT_MS;
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    return (int)response.StatusCode < 300;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks the url in the background until it answers, then raises ConnectionAvailable.
        /// </summary>
        public static void Initialize(string url)
        {
            new Thread(() =>
            {
                while (!TestConnection(url))
                {
                    Thread.Sleep(RETRY_MS);
                }

                ConnectionAvailable?.Invoke(null, EventArgs.Empty);
            })
            { IsBackground = true, Name = nameof(InternetConnectivityHelper) }.Start();
        }
    }
}

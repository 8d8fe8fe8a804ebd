/*
 * Carries the URL that goes with an external-link event to its handlers.
 */
using System;

namespace MegaTron.Service.ExternalLink
{
    public class ExternalLinkEventArgs : EventArgs
    {
        public string Url { get; set; }

        public ExternalLinkEventArgs(string url)
        {
            Url = url;
        }
    }
}

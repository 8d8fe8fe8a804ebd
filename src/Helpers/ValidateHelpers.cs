using System;

namespace MegaTron.Helpers
{
    /// <summary>
    /// Helper methods used to validate command line inputs.
    /// </summary>
    internal static class ValidateHelper
    {
        /// <summary>
        /// Determines if the specified string is a valid URI.
        /// </summary>
        public static bool IsUri(string uri)
        {
            // Only absolute URIs pass, and null, empty or whitespace input returns false before
            // parsing.
            return !string.IsNullOrWhiteSpace(uri) && Uri.TryCreate(uri, UriKind.Absolute, out Uri r);
        }
    }
}

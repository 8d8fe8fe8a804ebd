/*
 * Expands markers in user-facing text from UIConfiguration. Link markers become formatted strings
 * taken from the Links section, and {AppName} becomes MainForm.AppName.
 */
using MegaTron.configuration;
using System;
using System.Reflection;
using System.Text.RegularExpressions;

namespace MegaTron.Helpers
{
    /// <summary>
    /// Utility methods.
    /// </summary>
    internal static class StringHelper
    {
        /// <summary>
        /// Substitutes link markers into the web links.
        /// </summary>
        public static string FormatHtmlLinks(string message, UIConfiguration uiConfig)
        {
            // Each \r\n first gets <br/> put before it. Then each {link[Name]Text} marker is
            // replaced. For example, {link[URLSupport]help} becomes the URLSupport string
            // formatted with {0} = "help". LinkText stops at the first closing brace and cannot
            // cross a line break.
            return Regex.Replace(message.Replace("\r\n", "<br/>\r\n"),
                @"\{link\[(?<LinkName>\w+)\](?<LinkText>.*?)\}",
                (Match m) => {
                    // The marker name is matched by reflection to a public instance property of
                    // uiConfig.Links. Any of these make the lookup throw, which returns the error
                    // text instead: an unknown name (a null PropertyInfo), a non-string value (the
                    // `as` cast gives null) or a bad format string.
                    try { return String.Format(uiConfig.Links.GetType().GetProperty(m.Groups["LinkName"].Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty).GetValue(uiConfig.Links) as string, m.Groups["LinkText"].Value); }
                    catch { return "[Error formatting link]"; }
                });
        }

        /// <summary>
        /// Substitutes app name markers into the string.
        /// </summary>
        public static string FormatAppName(string message, UIConfiguration uiConfig)
        {
            return message.Replace("{AppName}", uiConfig.MainForm.AppName);
        }
    }
}

/*
 * Serializes an object to JSON and passes it as the argument to the page function
 * callingVuejsFunction. It does nothing while the main frame cannot run script.
 */
using CefSharp;
using System.Text.Json;

namespace MegaTron.extensions
{
    public static class WebBrowserExtensions
    {
        public static void CallVuejsFunction(this IWebBrowser browser, object obj)
        {
            var json = JsonSerializer.Serialize(obj);

            if (browser.CanExecuteJavascriptInMainFrame)
            {
                browser.ExecuteScriptAsync($"callingVuejsFunction({json})");
            }
        }
    }
}

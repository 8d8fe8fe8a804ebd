using CefSharp;

namespace MegaTron.Helpers
{
    /// <summary>
    /// Gives the browser no context menu.
    /// </summary>
    internal class CustomMenuHandler : IContextMenuHandler
    {
        /// <summary>
        /// Empties the menu before it is shown.
        /// </summary>
        public void OnBeforeContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model)
        {
            model.Clear();
        }
    }
}

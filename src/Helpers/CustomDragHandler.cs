using CefSharp;

namespace MegaTron.Helpers
{
    /// <summary>
    /// Lets nothing be dragged into the page.
    /// </summary>
    internal class CustomDragHandler : IDragHandler
    {
        /// <summary>
        /// Cancels every drag (true).
        /// </summary>
        public bool OnDragEnter(IWebBrowser chromiumWebBrowser, IBrowser browser, IDragData dragData, DragOperationsMask mask)
        {
            return true;
        }
    }
}

/*
 * Bundles what a tray balloon needs: kind, timeout, title, text, Windows Forms tooltip icon and,
 * for update notices, a URL. Url defaults to null, which message notifications leave in place.
 */
using System;
using System.Windows.Forms;

namespace MegaTron.Service.Tray
{
    public class TrayNotificationEventArgs : EventArgs
    {
        public TrayNotificationType Type { get; set; }
        public int Timeout { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public ToolTipIcon Icon { get; set; }
        public string Url { get; set; }

        public TrayNotificationEventArgs(TrayNotificationType type, int timeout, string title, string text, ToolTipIcon icon, string url = null)
        {
            Type = type;
            Timeout = timeout;
            Title = title;
            Text = text;
            Icon = icon;
            Url = url;
        }
    }
}

/*
 * Turns notification requests into TrayNotificationEvent raises for a subscriber that displays
 * them. The three message methods differ only in their icon and share FireMessageTrayNotification,
 * which leaves Url null. showUpdateNotification uses the Info icon, the Update type and attaches
 * its URL. Nothing happens when no handler is attached, and timeout is passed on unchecked.
 */
using System;
using System.Windows.Forms;

namespace MegaTron.Service.Tray
{
    public class TrayNotificationService : ITrayNotificationService
    {
        public event EventHandler<TrayNotificationEventArgs> TrayNotificationEvent;

        public void showInfoNotification(string title, string text, int timeout)
        {
            FireMessageTrayNotification(timeout, title, text, ToolTipIcon.Info);
        }

        public void showWarningNotification(string title, string text, int timeout)
        {
            FireMessageTrayNotification(timeout, title, text, ToolTipIcon.Warning);
        }

        public void showErrorNotification(string title, string text, int timeout)
        {
            FireMessageTrayNotification(timeout, title, text, ToolTipIcon.Error);
        }

        public void showUpdateNotification(string title, string text, int timeout, string url)
        {
            FireUpdateTrayNotification(timeout, title, text, url, ToolTipIcon.Info);
        }

        /// <summary>
        /// The public methods take timeout last but these helpers take it first, so the calls above
        /// reorder arguments by position; keep them aligned when editing.
        /// </summary>
        private void FireMessageTrayNotification(int timeout, string title, string text, ToolTipIcon icon)
        {
            TrayNotificationEvent?.Invoke(this, new TrayNotificationEventArgs(TrayNotificationType.Message, timeout, title, text, icon));
        }

        private void FireUpdateTrayNotification(int timeout, string title, string text, string url, ToolTipIcon icon)
        {
            TrayNotificationEvent?.Invoke(this, new TrayNotificationEventArgs(TrayNotificationType.Update, timeout, title, text, icon, url));
        }
    }
}

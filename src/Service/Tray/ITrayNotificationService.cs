namespace MegaTron.Service.Tray
{
    /// <summary>
    /// Notification type
    /// </summary>
    public enum TrayNotificationType
    {
        /// <summary>
        /// Message is the first member, so an unset TrayNotificationType is Message.
        /// </summary>
        Message,
        /// <summary>
        /// Only showUpdateNotification takes a url among the interface methods.
        /// </summary>
        Update
    }

    /// <summary>
    /// An grouping of methods that provide support services to the UI controlling the app.
    /// </summary>
    public interface ITrayNotificationService
    {
        /// <summary>
        /// Displays primary tray notification.
        /// </summary>
        void showInfoNotification(string title, string text, int timeout);

        /// <summary>
        /// Displays secondary tray notification.
        /// </summary>
        void showWarningNotification(string title, string text, int timeout);

        /// <summary>
        /// Displays error tray notification.
        /// </summary>
        void showErrorNotification(string title, string text, int timeout);

        /// <summary>
        /// Displays update tray notification.
        /// </summary>
        void showUpdateNotification(string title, string text, int timeout, string url);
    }
}

namespace MegaTron.Service.Support {
    /// <summary>
    /// An grouping of events and methods that provide support services to the UI controlling the app.
    /// </summary>
    public interface IPublicSupportService {

        /// <summary>
        /// Sends Megatron log and Gpnc logs to support.
        /// </summary>
        void sendLogFiles();

        /// <summary>
        /// restart application.
        /// </summary>
        void restartMegatron();

        /// <summary>
        /// enable UI controls.
        /// </summary>
        void enableUIControl();

        /// <summary>
        /// close application.
        /// </summary>
        void exitMegatron();

        /// <summary>
        /// minimize megatron
        /// </summary>
        void minimizeMegatron();
    }
}

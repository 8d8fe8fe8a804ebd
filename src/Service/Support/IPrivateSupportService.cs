using System;
using System.Threading.Tasks;

namespace MegaTron.Service.Support
{
    /// <summary>
    /// An grouping of events that process support requests and dispatch to the app.
    /// </summary>
    public interface IPrivateSupportService
    {
        // Event creation
        event EventHandler SupportRequestEvent;
        /// <summary>
        /// Restart, exit, minimize and UI-enable requests are plain EventHandler events, so
        /// handlers get nothing beyond the sender and empty args.
        /// </summary>
        event EventHandler RestartMegatronEvent;
        event EventHandler ExitMegatronEvent;
        event EventHandler MinimizeMegatronEvent;
        event EventHandler EnableUIControlEvent;
        
        /// <summary>
        /// Submit a support request, registers required wtf libs required for the group of logs.
        /// </summary>
        /// <param name="request">Support Request</param>
        /// <returns></returns>
        Task<SupportResult> ProcessSupportRequest(SupportRequest request);
    }
}

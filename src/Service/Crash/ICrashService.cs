using System.Threading.Tasks;

namespace MegaTron.Service.Crash
{
    /// <summary>
    /// Define an interface for CrashService
    /// </summary>
    public interface ICrashService
    {
        /// <summary>
        /// Post crashlogs asynchronously
        /// </summary>
        /// <param name="content">Callback object</param>
        Task PostCrashLogsAsync(object content);
    }
}

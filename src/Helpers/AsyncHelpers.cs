using System;
using System.Threading.Tasks;

namespace MegaTron.Helpers
{
    /// <summary>
    /// Runs asynchronous work to its end for a synchronous caller.
    /// </summary>
    internal static class AsyncHelpers
    {
        /// <summary>
        /// Runs the task on the thread pool (so it never needs the caller's, e.g. the UI, thread) and waits for it.
        /// </summary>
        public static void RunSync(Func<Task> task)
        {
            Task.Run(task).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Runs the task on the thread pool and gives back its result.
        /// </summary>
        public static T RunSync<T>(Func<Task<T>> task)
        {
            return Task.Run(task).GetAwaiter().GetResult();
        }
    }
}

using System;
using System.Threading;

namespace MegaTron.Helpers
{
    /// <summary>
    /// Work loops for a WorkerThread.
    /// </summary>
    internal static class GenericWorkerMethods
    {
        /// <summary>
        /// Calls func(argument) and hands the result to callback, every intervalMs, until stopEvent is set.
        /// </summary>
        public static void FuncLoop<TArg, TResult>(Func<TArg, TResult> func, TArg argument, EventWaitHandle stopEvent, Action<TResult> callback, int intervalMs)
        {
            do
            {
                callback(func(argument));
            }
            while (!stopEvent.WaitOne(intervalMs));
        }
    }
}

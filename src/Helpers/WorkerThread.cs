using System;
using System.Threading;

namespace MegaTron.Helpers
{
    /// <summary>
    /// A worker thread class encapsulating a single thread supporting start, stop and dispose.
    /// </summary>
    internal class WorkerThread : IDisposable
    {
        private Action<EventWaitHandle> m_workAction;
        private EventWaitHandle m_stopEvent;
        private Thread m_thread;

        public WorkerThread(Action<EventWaitHandle> workAction, ThreadPriority priority = ThreadPriority.Normal)
        {
            m_workAction = workAction;
            m_stopEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
            m_thread = new Thread(() => m_workAction(m_stopEvent));
            m_thread.Priority = priority;
        }

        /// <summary>
        /// Starts the work thread.
        /// </summary>
        public void Start()
        {
            m_stopEvent.Reset();
            m_thread.Start();
        }

        /// <summary>
        /// Stops the work thread.
        /// </summary>
        public void Stop()
        {
            m_stopEvent.Set();
        }

        /// <summary>
        /// Joins the work thread and releases all resources.
        /// </summary>
        public void Dispose()
        {
            Stop();
            m_thread?.Join();
            m_thread = null;
            m_stopEvent.Dispose();
        }
    }
}

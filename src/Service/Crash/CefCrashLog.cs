/*
 * Holds one crash record: a date string and the CEF termination status.
 */
using CefSharp;

namespace MegaTron.Service.Crash
{
    public class CefCrashLog
    {
        public string Date { get; set; }
        public CefTerminationStatus Status { get; set; }

        public CefCrashLog()
        {
        }
    }
}

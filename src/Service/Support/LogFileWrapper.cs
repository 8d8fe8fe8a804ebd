/*
 * Pairs a log file's path with its detected type and date.
 */
using System;

namespace MegaTron.Service.Support
{
    public class LogFileWrapper
    {
        public LogFileType Type { get; set; }
        public DateTime Timestamp { get; set; }
        public string Path { get; set; }

        public LogFileWrapper()
        {
        }
    }
}

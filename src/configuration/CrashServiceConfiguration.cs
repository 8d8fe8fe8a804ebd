/*
 * Settings for the crash-log service: credentials and a CrashCan value. ToLog emits only the
 * CrashCan entry, which keeps Username and Password out of the log, and ToString comma-joins the
 * entries.
 */
using System.Collections.Generic;
using Wtf.Lib.Framework.Logging;

namespace MegaTron.configuration
{
    /// <summary>
    /// Configuration for crash service
    /// </summary>
    public class CrashServiceConfiguration : ILoggable
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string CrashCan { get; set; }

        public IEnumerable<string> ToLog()
        {
            return new List<string>
            {
                $"LogFileCan [{CrashCan}]"
            };
        }

        public override string ToString()
        {
            return string.Join(",", this.ToLog());
        }
    }
}

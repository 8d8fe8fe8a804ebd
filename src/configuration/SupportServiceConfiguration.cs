/*
 * Settings for the support service: credentials and a LogFileCan value. ToLog returns a single
 * entry for LogFileCan, which leaves Username and Password out of the log, and ToString
 * comma-joins the entries.
 */
using System.Collections.Generic;
using Wtf.Lib.Framework.Logging;

namespace MegaTron.configuration
{
    /// <summary>
    /// configuration for SupportService
    /// </summary>
    public class SupportServiceConfiguration : ILoggable
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string LogFileCan { get; set; }

        public IEnumerable<string> ToLog()
        {
            return new List<string>
            {
                $"LogFileCan [{LogFileCan}]"
            };
        }

        public override string ToString()
        {
            return string.Join(",", this.ToLog());
        }
    }
}

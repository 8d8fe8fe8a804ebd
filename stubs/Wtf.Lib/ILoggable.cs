// Stand-in for the maker's Wtf.Lib.Framework.Logging (not served): only what MegaTron's configurations use.
using System.Collections.Generic;

namespace Wtf.Lib.Framework.Logging
{
    /// <summary>An object that can describe itself as log lines.</summary>
    public interface ILoggable
    {
        /// <summary>The lines to log.</summary>
        IEnumerable<string> ToLog();
    }
}

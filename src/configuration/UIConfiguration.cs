/*
 * Groups the UI settings into four nested sections: main form, tray menu, custom URL protocol and
 * links. StringHelper reads MainForm.AppName for {AppName} markers. It resolves link markers by
 * reflection against the public properties of LinksConfiguration, so each of those properties
 * serves as a format string whose {0} receives the marker's link text.
 */
using System.Collections.Generic;
using Wtf.Lib.Framework.Logging;

namespace MegaTron.configuration
{
    /// <summary>
    /// Configuration for UI attributes.
    /// </summary>
    public class UIConfiguration : ILoggable
    {
        public MainFormConfiguration MainForm { get; set; }
        public TrayMenuConfiguration TrayMenu { get; set; }
        public CustomUrlProtocolConfiguration CustomUrlProtocol { get; set; }
        public LinksConfiguration Links { get; set; }

        public IEnumerable<string> ToLog() {

            // Returns an empty list, so logging this configuration adds no lines.
            return new List<string>();
        }
    }

    public class MainFormConfiguration 
    {
        public string AppName { get; set; }
        public string LogFolderName { get; set; }
        public string WindowText { get; set; }
        public string TrayIconTooltip { get; set; }
        public bool IgnoreBrowserLoadError { get; set; }
        public string LoadingBackgroundColor { get; set; }
    }

    public class TrayMenuConfiguration
    {
        public string AppName { get; set; }
        public bool ItemOpenVisible { get; set; }
        public bool ItemSeparator1Visible { get; set; }
        public bool ItemExitVisible { get; set; }
    }

    public class CustomUrlProtocolConfiguration
    {
        public string TargetSchemeAndHost { get; set; }
        public string[] ValidPaths { get; set; }
    }

    /// <summary>
    /// A new public string property added here makes {link[Name]text} markers with that property's
    /// name resolve.
    /// </summary>
    public class LinksConfiguration
    {
        public string URLSupport { get; set; }
    }
}

/*
 * Holds the runtime settings for the app and its GUI as two property bags, and each can render
 * itself as log lines. MegaTronConfiguration.ToLog emits "Name [value]" entries and embeds the
 * nested GuiConfiguration through that object's ToString. GuiConfiguration.ToLog prints fixed
 * asterisks in place of the four password values. Each ToString joins its ToLog lines with commas
 * and no spaces.
 */
using System.Collections.Generic;
using Wtf.Lib.Framework.Logging;

namespace MegaTron.configuration
{
    /// <summary>
    /// Main configuration loaded at runtime.
    /// </summary>
    public class MegaTronConfiguration : ILoggable
    {
        public string LocalUrl { get; set; }
        public string WebUrl { get; set; }
        public bool Debug { get; set; }
        public int MinFormWidth { get; set; }
        public int MinFormHeight { get; set; }
        public string TitleText { get; set; }
        public string ControllerExe { get; set; }
        public string ControllerArgs { get; set; }
        public bool ControllerShellVisible { get; set; }
        public string UserAgent { get; set; }
        public string Tenant { get; set; }
        public string UrlScheme { get; set; }
        public string UrlHost { get; set; }
        public bool ConnectionCheckLoop { get; set; }
        public string ConnectionCheckUrl { get; set; }
        public int UILoadAcknowledgeSec { get; set; }
        /// <summary>
        /// If this is null, its log entry shows empty content, because interpolating null yields an
        /// empty string.
        /// </summary>
        public GuiConfiguration GuiConfig { get; set; }

        public IEnumerable<string> ToLog()
        {
            // Values are interpolated as they are, so a null string shows as "[]". The GuiConfig
            // entry wraps its text in \r\n so the nested lines start on a new row.
            return new List<string>
            {
                $"LocalUrll [{LocalUrl}]",
                $"WebUrl [{WebUrl}]",
                $"Debug [{Debug}]",
                $"MinFormWidth [{MinFormWidth}]",
                $"MinFormHeight [{MinFormHeight}]",
                $"TitleText [{TitleText}]",
                $"ControllerExe [{ControllerExe}]",
                $"ControllerArgs [{ControllerArgs}]",
                $"UserAgent [{UserAgent}]",
                $"Tenant [{Tenant}]",
                $"ControllerShellVisible [{ControllerShellVisible}]",
                $"UrlScheme [{UrlScheme}]",
                $"UrlHost [{UrlHost}]",
                $"ConnectionCheckLoop [{ConnectionCheckLoop}]",
                $"ConnectionCheckUrl [{ConnectionCheckUrl}]",

                $"GuiConfig [\r\n{GuiConfig}\r\n]"
            };
        }

        public override string ToString()
        {
            // The GuiConfig entry is itself a comma-joined string, so the GUI values appear inline
            // in this same comma-separated list.
            return string.Join(",", this.ToLog());
        }
    }

    /// <summary>
    /// Credentials, keys, URLs and display options for the GUI layer. Only ToLog and ToString add
    /// behavior.
    /// </summary>
    public class GuiConfiguration
    {
        public string AuthUsername { get; set; }
        public string AuthPassword { get; set; }
        public string HJKey { get; set; }
        public string BrandingUsername { get; set; }
        public string BrandingPassword { get; set; }
        public string SurveyUsername { get; set; }
        public string SurveyPassword { get; set; }
        public string SupportUsername { get; set; }
        public string SupportPassword { get; set; }
        public string SupportLogUrl { get; set; }
        public string FAPIUrl { get; set; }
        public string RecordUrl { get; set; }
        public string SpinnerColor { get; set; }
        public string GA4Key { get; set; }
        public string MPKey { get; set; }
        public string ClientID { get; set; }
        public string FirstRunUrl { get; set; }
        public bool UsingOAuth { get; set; }
        public string RazerClientID { get; set; }

        public bool ShowUserDetails { get; set; }

        public string CopyrightNotice { get; set; }
        
        public string Brand { get; set; }

        public IEnumerable<string> ToLog()
        {
            // Each password line is the literal "[***]", so password contents never change this
            // output. The keys, client IDs and URLs are printed as they are.
            return new List<string>
            {
                $"\tBrandingUsername [{BrandingUsername}]",
                "BrandingPassword [***]",
                $"\tAuthUsername [{AuthUsername}]",
                "AuthPassword [***]",
                $"SurveyUsername [{SurveyUsername}]",
                "SurveyPassword [***]",
                $"SupportUsername[{SupportUsername}]",
                "SupportPassword[***]",
                $"SupportLogUrl[{SupportLogUrl}]",
                $"FAPIUrl [{FAPIUrl}]",
                $"RecordUrl [{RecordUrl}]",
                $"SpinnerColor [{SpinnerColor}]",
                $"GA4Key [{GA4Key}]",
                $"MPKey [{MPKey}]",
                $"HJKey [{HJKey}]",
                $"ClientID [{ClientID}]",
                $"FirstRunUrl [{FirstRunUrl}]",
                $"UsingOAuth [{UsingOAuth}]",
                $"RazerClientID [{RazerClientID}]",
                $"ShowUserDetails [{ShowUserDetails}]",
                $"CopyrightNotice [{CopyrightNotice}]",
                $"Brand [{Brand}]",
            };
        }

        public override string ToString()
        {
            // This is reached when MegaTronConfiguration interpolates GuiConfig, so this
            // comma-joined text becomes one entry of the outer log.
            return string.Join(",", this.ToLog());
        }
    }
}

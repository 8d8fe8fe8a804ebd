// Stand-in for the controller's protobuf message Controllergrpc.LocalSettings (not served): only what MainForm reads.
namespace Controllergrpc
{
    /// <summary>The controller's local settings, sent in its answer to start.</summary>
    public class LocalSettings
    {
        /// <summary>Language of the UI (e.g. "en", "de_DE"); empty when unset, as protobuf strings are.</summary>
        public string ReferLanguage { get; set; } = string.Empty;

        /// <summary>Seconds the page has to acknowledge its start; 0 disables the check.</summary>
        public int UIAcknowledgeTimeOutSec { get; set; }
    }
}

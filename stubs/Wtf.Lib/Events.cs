// Stand-in for the maker's Wtf.Lib.GrpcService.Event (not served): the event arguments MainForm reads.
// Each is read from a gpnc event line (JSON) by property name; payloads only passed on to the page stay plain JSON values.
using System;
using System.Drawing;
using Wtf.Lib.GrpcService.Enumeration;

namespace Wtf.Lib.GrpcService.Event
{
    /// <summary>Arguments of an event that answers a controller call.</summary>
    public class ResponseEventArgs : EventArgs
    {
        /// <summary>What the event is about.</summary>
        public GrpcClientEventType EvenType { get; set; }

        /// <summary>Result of the call.</summary>
        public ResponseCode ResponseCode { get; set; }
    }

    /// <summary>Arguments of an event carrying one payload.</summary>
    public class DataEventArgs : EventArgs
    {
        /// <summary>The payload.</summary>
        public object Data { get; set; }
    }

    /// <summary>The controller asks for its debug console.</summary>
    public class DebugEventArgs : EventArgs
    {
    }

    /// <summary>Information about a controller call, or a heartbeat.</summary>
    public class InfoEventArgs : ResponseEventArgs
    {
    }

    /// <summary>A game session.</summary>
    public class GameSessionEventArgs : ResponseEventArgs
    {
        /// <summary>Id of the game session.</summary>
        public string GameSessionID { get; set; } = string.Empty;

        /// <summary>Id of the game.</summary>
        public object AppMetaID { get; set; }

        /// <summary>Id of the game's configuration.</summary>
        public object ConfigID { get; set; }
    }

    /// <summary>A game was launched.</summary>
    public class GameLaunchedEventArgs : GameSessionEventArgs
    {
        /// <summary>Id of the device.</summary>
        public string DeviceID { get; set; }

        /// <summary>Cover image of the game.</summary>
        public string AppMetaCoverURL { get; set; }

        /// <summary>Name of the game.</summary>
        public string Name { get; set; }

        /// <summary>Kind of launch.</summary>
        public string Type { get; set; } = string.Empty;
    }

    /// <summary>The installed games.</summary>
    public class InstalledGamesEventArgs : EventArgs
    {
        /// <summary>The games.</summary>
        public object Games { get; set; }
    }

    /// <summary>Windowed network statistics.</summary>
    public class WindowedStatsEventArgs : EventArgs
    {
        /// <summary>Streamed or historical.</summary>
        public WindowedStatsType Type { get; set; }

        /// <summary>Size of the window.</summary>
        public object WindowSize { get; set; }

        /// <summary>Network rates.</summary>
        public object NetworkRates { get; set; }

        /// <summary>Totals.</summary>
        public object Totals { get; set; }

        /// <summary>Metrics.</summary>
        public object Metrics { get; set; }

        /// <summary>Display hints.</summary>
        public object Display { get; set; }
    }

    /// <summary>The main connection of the controller.</summary>
    public class MainConnection
    {
        /// <summary>Id of the connection.</summary>
        public object ConnectionID { get; set; }

        /// <summary>Number of connections.</summary>
        public object TotalConnection { get; set; }

        /// <summary>Proxies in use.</summary>
        public object Proxies { get; set; }

        /// <summary>Direct connection.</summary>
        public object Direct { get; set; }
    }

    /// <summary>The main connection was established.</summary>
    public class MainConnnectionEventArgs : EventArgs
    {
        /// <summary>The connection.</summary>
        public MainConnection Data { get; set; } = new MainConnection();
    }

    /// <summary>Proxies sorted by latency.</summary>
    public class ProxyLatencyEventArgs : EventArgs
    {
        /// <summary>The proxies.</summary>
        public object Proxies { get; set; }
    }

    /// <summary>A game stopped.</summary>
    public class GameStoppedEventArgs : DataEventArgs
    {
    }

    /// <summary>The controller reports an error.</summary>
    public class ControllerErrorEventArgs : DataEventArgs
    {
    }

    /// <summary>A data log entry.</summary>
    public class DataLogEventArgs : DataEventArgs
    {
    }

    /// <summary>A notification from the server.</summary>
    public class ServerNotificationEventArgs : DataEventArgs
    {
    }

    /// <summary>Result of a traceroute.</summary>
    public class TracerouteEventArgs : EventArgs
    {
        /// <summary>The hops.</summary>
        public object Hops { get; set; }
    }

    /// <summary>Counters of the game session.</summary>
    public class GameSessionCountersEventArgs : EventArgs
    {
        /// <summary>The totals.</summary>
        public object Totals { get; set; }
    }

    /// <summary>The access token was renewed.</summary>
    public class TokenRenewedEventArgs : EventArgs
    {
        /// <summary>The new token.</summary>
        public string NewToken { get; set; }
    }

    /// <summary>Progress of updating an installed game.</summary>
    public class UpdateInstalledGameEventArgs : EventArgs
    {
        /// <summary>Progress in percent.</summary>
        public object Percentage { get; set; }

        /// <summary>The game.</summary>
        public object Game { get; set; }

        /// <summary>Whether the game was found.</summary>
        public object Found { get; set; }
    }

    /// <summary>Progress of searching installed games.</summary>
    public class InstalledGameProgressEventArgs : UpdateInstalledGameEventArgs
    {
    }

    /// <summary>The access token.</summary>
    public class TokenEventArgs : ResponseEventArgs
    {
        /// <summary>The token.</summary>
        public string Token { get; set; }
    }

    /// <summary>Result of the update check.</summary>
    public class UpdateEventArgs : ResponseEventArgs
    {
        /// <summary>State of the installed version.</summary>
        public object VersionState { get; set; }

        /// <summary>The new version.</summary>
        public string NewVersion { get; set; }

        /// <summary>Notes of the new version.</summary>
        public string ReleaseNotes { get; set; }

        /// <summary>Where the new version is downloaded from.</summary>
        public string DownloadUrl { get; set; }
    }

    /// <summary>Progress of the update download.</summary>
    public class UpdateProgressEventArgs : EventArgs
    {
        /// <summary>Kind of statistics.</summary>
        public object StatsType { get; set; }

        /// <summary>Downloaded bytes.</summary>
        public object DownloadedStats { get; set; }
    }

    /// <summary>Local settings read (Get) or written (Set).</summary>
    public class LocalSettingsEventArgs : ResponseEventArgs
    {
        /// <summary>The settings.</summary>
        public object Settings { get; set; }
    }

    /// <summary>The DSCP value.</summary>
    public class DSCPEventArgs : ResponseEventArgs
    {
        /// <summary>Creates DSCP event arguments.</summary>
        public DSCPEventArgs() => EvenType = GrpcClientEventType.DSCP;

        /// <summary>The value.</summary>
        public object Value { get; set; }
    }

    /// <summary>The controller asks for the Main or Mini window.</summary>
    public class ToggleUIModeEventArgs : EventArgs
    {
        /// <summary>The mode.</summary>
        public UIMode Mode { get; set; }

        /// <summary>Window size for the Mini mode.</summary>
        public Size Size { get; set; }
    }

    /// <summary>Arguments carrying one string.</summary>
    public class StringEventArgs : EventArgs
    {
        /// <summary>The string.</summary>
        public string StringValue { get; set; }
    }

    /// <summary>The controller asks for a tray icon.</summary>
    public class TrayIconModeArgs : EventArgs
    {
        /// <summary>The icon.</summary>
        public TrayIconMode Mode { get; set; }

        /// <summary>Tooltip; null for the default one.</summary>
        public string Message { get; set; }
    }

    /// <summary>A log file was uploaded.</summary>
    public class UploadLogFileArgs : ResponseEventArgs
    {
        /// <summary>Creates upload event arguments.</summary>
        public UploadLogFileArgs() => EvenType = GrpcClientEventType.UploadLogFile;

        /// <summary>Name of the uploaded file.</summary>
        public string FileNameUploaded { get; set; }
    }
}

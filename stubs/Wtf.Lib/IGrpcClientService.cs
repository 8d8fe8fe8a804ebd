// Stand-in for the maker's Wtf.Lib.GrpcService.Client interfaces (not served): only what MegaTron calls.
using System;
using Controllergrpc;
using Wtf.Lib.GrpcService.Enumeration;
using Wtf.Lib.GrpcService.Event;

namespace Wtf.Lib.GrpcService.Client
{
    /// <summary>Options of the controller client.</summary>
    public class GrpcClientOptions
    {
        /// <summary>Loopback port gpnc listens on.</summary>
        public int Port { get; set; }
    }

    /// <summary>The controller client as bound to the page (goControllerGRCP).</summary>
    public interface IGrpcClientService
    {
    }

    /// <summary>The controller client as MegaTron uses it.</summary>
    public interface IPrivateGrpcClientService
    {
        /// <summary>Connects to gpnc and asks it to start.</summary>
        (ResponseCode, LocalSettings) Start();

        /// <summary>Tells gpnc to stop and closes the connection.</summary>
        void Stop();

        /// <summary>Asks gpnc for its notifications.</summary>
        void GetNotifications();

        /// <summary>Device id gpnc gave at start.</summary>
        string GetDeviceID();

        /// <summary>Tenant id gpnc gave at start.</summary>
        string GetTenantID();

        /// <summary>Access token gpnc gave at start.</summary>
        string GetAccessToken();

        /// <summary>Version gpnc gave at start.</summary>
        string GetVersion();

        /// <summary>Log level gpnc gave at start.</summary>
        int GetLogLevel();

        /// <summary>Log folder gpnc gave at start.</summary>
        string GetLogFileDir();

        /// <summary>Session of the latest game session or launch; empty when none or stopped.</summary>
        string GetGameSessionID();

        /// <summary>Raised by a Debug event.</summary>
        event EventHandler<DebugEventArgs> DebugEvent;

        /// <summary>Raised by an Info event.</summary>
        event EventHandler<InfoEventArgs> InfoEvent;

        /// <summary>Raised by a GameSession event.</summary>
        event EventHandler<GameSessionEventArgs> GameSessionEvent;

        /// <summary>Raised by a GameLaunched event.</summary>
        event EventHandler<GameLaunchedEventArgs> GameLaunchedEvent;

        /// <summary>Raised by an InstalledGames event.</summary>
        event EventHandler<InstalledGamesEventArgs> InstalledGamesEvent;

        /// <summary>Raised by a WindowedStats event.</summary>
        event EventHandler<WindowedStatsEventArgs> WindowedStatsEvent;

        /// <summary>Raised by a MainConnnection event.</summary>
        event EventHandler<MainConnnectionEventArgs> MainConnnectionEvent;

        /// <summary>Raised by a ProxyLatency event.</summary>
        event EventHandler<ProxyLatencyEventArgs> ProxyLatencyEvent;

        /// <summary>Raised by a GameStopped event.</summary>
        event EventHandler<GameStoppedEventArgs> GameStoppedEvent;

        /// <summary>Raised by a ControllerError event.</summary>
        event EventHandler<ControllerErrorEventArgs> ControllerErrorEvent;

        /// <summary>Raised by a DataLog event.</summary>
        event EventHandler<DataLogEventArgs> DataLogEvent;

        /// <summary>Raised by a Traceroute event.</summary>
        event EventHandler<TracerouteEventArgs> TracerouteEvent;

        /// <summary>Raised by a GameSessionCounters event.</summary>
        event EventHandler<GameSessionCountersEventArgs> GameSessionCountersEvent;

        /// <summary>Raised by a TokenRenewed event.</summary>
        event EventHandler<TokenRenewedEventArgs> TokenRenewedEvent;

        /// <summary>Raised by an UpdateInstalledGame event.</summary>
        event EventHandler<UpdateInstalledGameEventArgs> UpdateInstalledGameEvent;

        /// <summary>Raised by an InstalledGameProgress event.</summary>
        event EventHandler<InstalledGameProgressEventArgs> InstalledGameProgressEvent;

        /// <summary>Raised by a Token event.</summary>
        event EventHandler<TokenEventArgs> TokenEvent;

        /// <summary>Raised by an Update event.</summary>
        event EventHandler<UpdateEventArgs> UpdateEvent;

        /// <summary>Raised by an UpdateProgress event.</summary>
        event EventHandler<UpdateProgressEventArgs> UpdateProgressEvent;

        /// <summary>Raised by a ServerNotification event.</summary>
        event EventHandler<ServerNotificationEventArgs> ServerNotificationEvent;

        /// <summary>Raised by a LocalSettings event.</summary>
        event EventHandler<LocalSettingsEventArgs> LocalSettingsEvent;

        /// <summary>Raised by a DSCP event.</summary>
        event EventHandler<DSCPEventArgs> DSCPEvent;

        /// <summary>Raised by an AcknowledgeStart event.</summary>
        event EventHandler AcknowledgeStartEvent;

        /// <summary>Raised by a ToggleUIMode event.</summary>
        event EventHandler<ToggleUIModeEventArgs> ToggleUIModeEvent;

        /// <summary>Raised by a SetLanguage event.</summary>
        event EventHandler<StringEventArgs> SetLanguageEvent;

        /// <summary>Raised by a SetTrayIconMode event.</summary>
        event EventHandler<TrayIconModeArgs> SetTrayIconModeEvent;

        /// <summary>Raised by an UploadLogFile event.</summary>
        event EventHandler<UploadLogFileArgs> UploadLogFileEvent;
    }
}

// Stand-in for the maker's Wtf.Lib.GrpcService.Enumeration (not served): the members MainForm names.
namespace Wtf.Lib.GrpcService.Enumeration
{
    /// <summary>Result of a controller call.</summary>
    public enum ResponseCode
    {
        Ok,
        Error
    }

    /// <summary>What a controller event is about.</summary>
    public enum GrpcClientEventType
    {
        Get,
        Set,
        InitToken,
        LaunchGame,
        StopGame,
        StreamWindowedStatsStart,
        StreamWindowedStatsStop,
        HistoricalWindowedStats,
        GetNotifications,
        GetLatestInstalledGames,
        Logout,
        SortByPing,
        Traceroute,
        GameSessionCounters,
        AutoStart,
        AutoHook,
        Heartbeat,
        DSCP,
        UploadLogFile
    }

    /// <summary>Kind of windowed statistics.</summary>
    public enum WindowedStatsType
    {
        Stream,
        Historical
    }

    /// <summary>Window mode asked by the controller.</summary>
    public enum UIMode
    {
        Main,
        Mini
    }

    /// <summary>Tray icon asked by the controller.</summary>
    public enum TrayIconMode
    {
        Default,
        Learning,
        Connected,
        Disconnected,
        Nointernet,
        DownloadUpdate,
        Error,
        Warning,
        Information,
        NeedAction,
        Attention
    }
}

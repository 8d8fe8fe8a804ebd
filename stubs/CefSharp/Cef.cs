// Stand-in for CefSharp (Chromium), which can't run here: no engine, no JavaScript, no render process.
// Global settings, enums and the cookie manager, with CefSharp's names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CefSharp
{
    /// <summary>Chromium's log levels.</summary>
    public enum LogSeverity { Default, Verbose, Info, Warning, Error, Fatal, Disable = 99 }

    /// <summary>Why a render process ended.</summary>
    public enum CefTerminationStatus { AbnormalTermination, ProcessWasKilled, ProcessCrashed, OutOfMemory }

    /// <summary>Chromium's network error codes (those used here).</summary>
    public enum CefErrorCode
    {
        None = 0, Failed = -2, Aborted = -3, TimedOut = -7, NetworkChanged = -21, ConnectionRefused = -102,
        NameNotResolved = -105, InternetDisconnected = -106, AddressUnreachable = -109
    }

    /// <summary>Drag operations.</summary>
    public enum DragOperationsMask : uint
    {
        None = 0, Copy = 1, Link = 2, Generic = 4, Private = 8, Move = 16, Delete = 32, Every = uint.MaxValue
    }

    /// <summary>A custom scheme registered at initialization.</summary>
    public class CefCustomScheme
    {
        /// <summary>The scheme, e.g. localfolder.</summary>
        public string SchemeName { get; set; }

        /// <summary>The domain it serves.</summary>
        public string DomainName { get; set; }
    }

    /// <summary>Settings given to <see cref="Cef.Initialize"/>.</summary>
    public class CefSettings
    {
        internal List<CefCustomScheme> Schemes { get; } = new List<CefCustomScheme>();

        /// <summary>Chromium's log file (kept, not written).</summary>
        public string LogFile { get; set; }

        /// <summary>Chromium's log level (kept).</summary>
        public LogSeverity LogSeverity { get; set; }

        /// <summary>Cache folder (kept, not used).</summary>
        public string CachePath { get; set; }

        /// <summary>Stack frames given with uncaught exceptions (kept).</summary>
        public int UncaughtExceptionStackSize { get; set; }

        /// <summary>Command line switches; "user-agent" is sent with http(s) loads.</summary>
        public IDictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();

        /// <summary>Registers a custom scheme.</summary>
        public void RegisterScheme(CefCustomScheme scheme) => Schemes.Add(scheme);

        /// <summary>Adds the disable-gpu switch.</summary>
        public void DisableGpuAcceleration() => CefCommandLineArgs["disable-gpu"] = "1";
    }

    /// <summary>Global start and end of the (absent) engine.</summary>
    public static class Cef
    {
        private static CefSettings _settings;

        /// <summary>True between Initialize and Shutdown.</summary>
        public static bool IsInitialized => _settings != null;

        /// <summary>Keeps the settings; false when already initialized.</summary>
        public static bool Initialize(CefSettings settings) =>
            Interlocked.CompareExchange(ref _settings, settings ?? new CefSettings(), null) == null;

        /// <summary>Forgets the settings.</summary>
        public static void Shutdown() => _settings = null;

        internal static bool IsSchemeRegistered(string scheme) =>
            _settings?.Schemes.Any(s => string.Equals(s.SchemeName, scheme, StringComparison.OrdinalIgnoreCase)) ?? false;

        internal static string UserAgent =>
            _settings?.CefCommandLineArgs.TryGetValue("user-agent", out var agent) == true ? agent : null;
    }

    /// <summary>Process-wide CefSharp switches.</summary>
    public static class CefSharpSettings
    {
        /// <summary>Whether WCF is used for synchronous binding (kept).</summary>
        public static bool WcfEnabled { get; set; }
    }

    /// <summary>Options for binding .NET objects to the page.</summary>
    public class BindingOptions
    {
        /// <summary>The default binder.</summary>
        public static BindingOptions DefaultBinder { get; } = new BindingOptions();
    }

    /// <summary>Called when an asynchronous operation has ended.</summary>
    public interface ICompletionCallback
    {
        /// <summary>The operation has ended.</summary>
        void OnComplete();
    }

    /// <summary>The cookie store.</summary>
    public interface ICookieManager
    {
        /// <summary>Writes the cookies to disk, then calls the callback off the calling thread.</summary>
        bool FlushStore(ICompletionCallback callback);
    }

    internal sealed class CookieManager : ICookieManager
    {
        internal static readonly CookieManager Global = new CookieManager();

        public bool FlushStore(ICompletionCallback callback)
        {
            Task.Run(() => callback?.OnComplete());
            return true;
        }
    }
}

// Stand-in for the maker's Wtf.Lib.GrpcService.Client.GrpcClientService, a gRPC client of the controller gpnc
// (not served): it talks JSON lines over one loopback TCP connection to the stand-in gpnc (stubs/gpnc).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using Controllergrpc;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Wtf.Lib.GrpcService.Enumeration;
using Wtf.Lib.GrpcService.Event;

namespace Wtf.Lib.GrpcService.Client
{
    /// <summary>
    /// Client of gpnc: sends {"request":"start|notifications|stop"} lines; gpnc answers start with one line of
    /// settings and identity, later lines {"event":"Name",...} raise NameEvent with arguments read from the line.
    /// </summary>
    public class GrpcClientService : IGrpcClientService, IPrivateGrpcClientService
    {
        private const int ANSWER_TIMEOUT_MS = 5000;

        private static readonly JsonSerializerOptions _json = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            Converters = { new JsonStringEnumConverter() }
        };

        private readonly object _lock = new object();
        private readonly int _port;
        private readonly ILogger _log;
        private TcpClient _client;
        private StreamWriter _writer;
        private LocalSettings _settings;
        private Identity _identity = new Identity();
        private string _gameSessionID = string.Empty;

        /// <summary>Creates the client for gpnc's loopback port.</summary>
        public GrpcClientService(IOptions<GrpcClientOptions> options, ILogger<GrpcClientService> logger)
        {
            _port = options.Value.Port;
            _log = logger;
        }

#pragma warning disable CS0067 // raised through reflection by Raise()
        /// <inheritdoc />
        public event EventHandler<DebugEventArgs> DebugEvent;
        /// <inheritdoc />
        public event EventHandler<InfoEventArgs> InfoEvent;
        /// <inheritdoc />
        public event EventHandler<GameSessionEventArgs> GameSessionEvent;
        /// <inheritdoc />
        public event EventHandler<GameLaunchedEventArgs> GameLaunchedEvent;
        /// <inheritdoc />
        public event EventHandler<InstalledGamesEventArgs> InstalledGamesEvent;
        /// <inheritdoc />
        public event EventHandler<WindowedStatsEventArgs> WindowedStatsEvent;
        /// <inheritdoc />
        public event EventHandler<MainConnnectionEventArgs> MainConnnectionEvent;
        /// <inheritdoc />
        public event EventHandler<ProxyLatencyEventArgs> ProxyLatencyEvent;
        /// <inheritdoc />
        public event EventHandler<GameStoppedEventArgs> GameStoppedEvent;
        /// <inheritdoc />
        public event EventHandler<ControllerErrorEventArgs> ControllerErrorEvent;
        /// <inheritdoc />
        public event EventHandler<DataLogEventArgs> DataLogEvent;
        /// <inheritdoc />
        public event EventHandler<TracerouteEventArgs> TracerouteEvent;
        /// <inheritdoc />
        public event EventHandler<GameSessionCountersEventArgs> GameSessionCountersEvent;
        /// <inheritdoc />
        public event EventHandler<TokenRenewedEventArgs> TokenRenewedEvent;
        /// <inheritdoc />
        public event EventHandler<UpdateInstalledGameEventArgs> UpdateInstalledGameEvent;
        /// <inheritdoc />
        public event EventHandler<InstalledGameProgressEventArgs> InstalledGameProgressEvent;
        /// <inheritdoc />
        public event EventHandler<TokenEventArgs> TokenEvent;
        /// <inheritdoc />
        public event EventHandler<UpdateEventArgs> UpdateEvent;
        /// <inheritdoc />
        public event EventHandler<UpdateProgressEventArgs> UpdateProgressEvent;
        /// <inheritdoc />
        public event EventHandler<ServerNotificationEventArgs> ServerNotificationEvent;
        /// <inheritdoc />
        public event EventHandler<LocalSettingsEventArgs> LocalSettingsEvent;
        /// <inheritdoc />
        public event EventHandler<DSCPEventArgs> DSCPEvent;
        /// <inheritdoc />
        public event EventHandler AcknowledgeStartEvent;
        /// <inheritdoc />
        public event EventHandler<ToggleUIModeEventArgs> ToggleUIModeEvent;
        /// <inheritdoc />
        public event EventHandler<StringEventArgs> SetLanguageEvent;
        /// <inheritdoc />
        public event EventHandler<TrayIconModeArgs> SetTrayIconModeEvent;
        /// <inheritdoc />
        public event EventHandler<UploadLogFileArgs> UploadLogFileEvent;
#pragma warning restore CS0067

        /// <inheritdoc />
        public (ResponseCode, LocalSettings) Start()
        {
            _log.LogInformation("--> Start()");
            lock (_lock)
            {
                if (_client == null)
                {
                    try
                    {
                        _client = new TcpClient();
                        _client.Connect(IPAddress.Loopback, _port);
                        _client.ReceiveTimeout = ANSWER_TIMEOUT_MS;
                        var reader = new StreamReader(_client.GetStream(), new UTF8Encoding(false));
                        _writer = new StreamWriter(_client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
                        Send("start");
                        var answer = reader.ReadLine() ?? throw new IOException("connection closed by gpnc");
                        _client.ReceiveTimeout = 0;
                        _settings = JsonSerializer.Deserialize<LocalSettings>(answer, _json);
                        _identity = JsonSerializer.Deserialize<Identity>(answer, _json);
                        var client = _client;
                        new Thread(() => Read(client, reader)) { IsBackground = true, Name = "gpnc reader" }.Start();
                    }
                    catch (Exception ex)
                    {
                        _log.LogWarning($"--- Error [{ex.Message}]");
                        Close();
                        _log.LogInformation("<-- Start() => [Error]");
                        return (ResponseCode.Error, null);
                    }
                }
            }

            _log.LogInformation("<-- Start() => [Ok]");
            return (ResponseCode.Ok, _settings);
        }

        /// <inheritdoc />
        public void Stop()
        {
            _log.LogInformation("--> Stop()");
            lock (_lock)
            {
                Send("stop");
                Close();
            }
            _log.LogInformation("<-- Stop()");
        }

        /// <inheritdoc />
        public void GetNotifications()
        {
            _log.LogInformation("<-> GetNotifications()");
            Send("notifications");
        }

        /// <inheritdoc />
        public string GetDeviceID() => _identity.DeviceID;

        /// <inheritdoc />
        public string GetTenantID() => _identity.TenantID;

        /// <inheritdoc />
        public string GetAccessToken() => _identity.AccessToken;

        /// <inheritdoc />
        public string GetVersion() => _identity.Version;

        /// <inheritdoc />
        public int GetLogLevel() => _identity.LogLevel;

        /// <inheritdoc />
        public string GetLogFileDir() => _identity.LogFileDir;

        /// <inheritdoc />
        public string GetGameSessionID() => _gameSessionID;

        private void Send(string request)
        {
            lock (_lock)
            {
                try
                {
                    (_writer ?? throw new IOException("not connected")).WriteLine(JsonSerializer.Serialize(new { request }));
                }
                catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
                {
                    _log.LogWarning($"--- [{request}] not sent [{ex.Message}]");
                }
            }
        }

        private void Close()
        {
            _client?.Close();
            _client = null;
            _writer = null;
        }

        private void Read(TcpClient client, StreamReader reader)
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    Raise(line);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
            {
            }

            _log.LogInformation("<-> Read() => [connection closed]");
            lock (_lock)
            {
                if (_client == client)
                {
                    Close();
                }
            }
        }

        private void Raise(string line)
        {
            try
            {
                string name;
                using (var doc = JsonDocument.Parse(line))
                {
                    name = doc.RootElement.GetProperty("event").GetString();
                }

                var info = typeof(GrpcClientService).GetEvent(name + "Event") ?? throw new ArgumentException($"unknown event [{name}]");
                var type = info.EventHandlerType;
                var args = type.IsGenericType ? (EventArgs)JsonSerializer.Deserialize(line, type.GetGenericArguments()[0], _json) : EventArgs.Empty;
                if (args is GameSessionEventArgs session)
                {
                    _gameSessionID = session.GameSessionID ?? string.Empty;
                }
                else if (args is GameStoppedEventArgs)
                {
                    _gameSessionID = string.Empty;
                }

                _log.LogInformation($"<-> Raise({info.Name})");
                var handler = (Delegate)typeof(GrpcClientService).GetField(info.Name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this);
                handler?.DynamicInvoke(this, args);
            }
            catch (Exception ex)
            {
                _log.LogError($"--- Error [{(ex.InnerException ?? ex).Message}] on [{line}]");
            }
        }

        private class Identity
        {
            public string DeviceID { get; set; } = string.Empty;
            public string TenantID { get; set; } = string.Empty;
            public string AccessToken { get; set; } = string.Empty;
            public string Version { get; set; } = string.Empty;
            public int LogLevel { get; set; }
            public string LogFileDir { get; set; } = string.Empty;
        }
    }
}

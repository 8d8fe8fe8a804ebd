namespace MegaTron
{
    using CefSharp;
    using CefSharp.WinForms;
    using Controllergrpc;
    using Google.Protobuf.Collections;
    using Google.Protobuf.WellKnownTypes;
    using MegaTron.configs;
    using MegaTron.configuration;
    using MegaTron.extensions;
    using MegaTron.Helpers;
    using MegaTron.Service.Crash;
    using MegaTron.Service.ExternalLink;
    using MegaTron.Service.MegaTronConfig;
    using MegaTron.Service.Support;
    using MegaTron.Service.Tray;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Logging;
    using Microsoft.Extensions.Options;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Text.Json;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using Telerik.WinControls;
    using Telerik.WinControls.UI;
    using Wtf.Lib.GrpcService.Client;
    using Wtf.Lib.GrpcService.Enumeration;
    using Wtf.Lib.GrpcService.Event;
    using Timer = System.Threading.Timer;

    public class MainForm : RadForm, ILogout, ICookieStoreFlushNotifier
    {
        private const int MAX_GRPC_RETRIES = 15;
        private const int CRASH_LOG_DELAY = 2500;
        private const string FRAME_THEME_MAIN = "MainFrameTheme";
        private const string FRAME_THEME_MINI = "MiniFrameTheme";
        private const int DEFAULT_CULTURE_LCID = 9;

        private static object _lock = new object();

        private UIMode m_uiMode;

        private ChromiumWebBrowser _browser;
        private bool isGRPCLoaded;
        private bool isEnableUIControl;
        private bool uiCallToClose = false;

        private ILogger Log;

        private MegaTronConfiguration Config;
        private UIConfiguration UIConfig;
        private IGrpcClientService ClientService;
        private ICrashService CrashService;
        private ISupportService SupportService;
        private IMegaTronConfigService MegaTronConfigService;
        private IExternalLinkService ExternalLinkService;

        private Process _controllerProcess;
        private List<string> _crashLog;
        private Timer _timer;
        private TrayNotificationService _trayNotificationService;
        private string _notificationUrl;
        private TrayNotificationEventArgs m_notificationArgs;
        private bool _grpcInitSync;
        private WorkerThread _connectionChecker;
        private bool _lastCheckResult;
        private string _currentUrl;
        private EventWaitHandle _browserInitialized;
        private Timer m_acknowledgeStartTimer;
        private bool m_startAcknowledged;
        private bool m_gpncTerminated;
        private Size m_savedSize;
        private Point m_savedLocation;
        private string _cefCrashPath;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.NotifyIcon trayIcon;
        private System.Windows.Forms.ContextMenuStrip trayMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem trayMenuItemOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem trayMenuItemExit;
        private Telerik.WinControls.UI.RadOpenFileDialog openFileDialog;
        private System.Windows.Forms.ToolStripMenuItem trayMenuItemRestart;

        private IList<string> CrashLog
        {
            get
            {
                if (_crashLog == null)
                {
                    lock (_lock)
                    {
                        if (_crashLog == null)
                            _crashLog = new List<string>();
                    }
                }

                return _crashLog;
            }
        }

        /// <summary>
        /// Gets a value indicating whether gets if GUI was successfuly loaded.
        /// </summary>
        public bool GUILoaded { get; private set; }

        public MainForm()
        {
            InitializeComponent();
            InitFormIcon();
            InitializeTrayIcon();
        }

        public MainForm(IOptions<MegaTronConfiguration> config, IOptions<UIConfiguration> uiConfig, IGrpcClientService clientService, ICrashService crashService, ISupportService supportService, IExternalLinkService externalLinkService, IMegaTronConfigService megaTronConfigService)
        {
            this.Log = Program.ServiceProvider.GetService<ILogger<MainForm>>();
            this.Log.LogInformation("--> MainForm()");

            this.Config = config.Value;
            this.ClientService = clientService;
            this.CrashService = crashService;
            this.SupportService = supportService;
            this.ExternalLinkService = externalLinkService;
            this.MegaTronConfigService = megaTronConfigService;
            UIConfig = uiConfig.Value;

            _browserInitialized = new EventWaitHandle(false, EventResetMode.ManualReset);
            if (Config.ConnectionCheckLoop)
            {
                _connectionChecker = new WorkerThread((evt) => GenericWorkerMethods.FuncLoop(InternetConnectivityHelper.TestConnection, Config.ConnectionCheckUrl, evt, OnConnectionCheckResult, 5000), ThreadPriority.Lowest);
            }

            Application.ApplicationExit += this.Application_ApplicationExit;

            // Load Themes
            ThemeResolutionService.LoadPackageResource(@"MegaTron.configs.MainFrameTheme.tssp");
            ThemeResolutionService.LoadPackageResource(@"MegaTron.configs.MiniFrameTheme.tssp");
            ThemeResolutionService.ApplicationThemeName = FRAME_THEME_MAIN;

            this.InitializeComponent();
            this.InitFormIcon();
            this.InitializeTrayIcon();

            this.Log.LogInformation("--- ++++++++++ MEGATRON CONFIGURATION ++++++++++");
            foreach (string text in this.Config.ToLog())
            {
                this.Log.LogInformation("--- " + text);
            }
            this.Log.LogInformation("--- ---------- MEGATRON CONFIGURATION ----------");

            this.Width = this.Config.MinFormWidth;
            this.Height = this.Config.MinFormHeight;
            this.MinimumSize = new Size(this.Config.MinFormWidth, this.Config.MinFormHeight);
            this.Log.LogInformation($"--- MinimumSize [{this.MinimumSize.Width}x{this.MinimumSize.Height}]");

            StartSupportService();
            StartExternalLinkService();
            StartTrayNotificationService();

            InitializeCef();
            InitializeChrome("localfolder://cefsharp/");

            _cefCrashPath = Path.GetTempPath() + "\\" + this.UIConfig.MainForm.LogFolderName + "\\log\\crash.log";

            if (!InternetConnectivityHelper.TestConnection(Config.ConnectionCheckUrl))
            {
                LoadWaitingScreen();

                InternetConnectivityHelper.ConnectionAvailable += InitGrpc;

                this.Log.LogInformation("--- waiting for network connection before starting gpnc");
                InternetConnectivityHelper.Initialize(Config.ConnectionCheckUrl);
            }
            else
            {
                _grpcInitSync = true;
                InitGrpc(this, EventArgs.Empty);
            }


            InterceptKeys.StopHook();

            this.Log.LogInformation("<-- MainForm()");
        }

        private void InitGrpc(object sender, EventArgs e)
        {
            var action = new Action(() =>
            {
                isGRPCLoaded = StartGrpc();

                LoadGUI();

                if (isGRPCLoaded == false)
                {
                    new ErrorBrowser(_browser, Controls, UIConfig, _browserInitialized).ShowErrorPage(false);

                    OnSupportEvent(this, new EventArgs());
                }
                else
                {
                    var url = Config.WebUrl;

                    if (Config.UILoadAcknowledgeSec > 0)
                    {
                        m_acknowledgeStartTimer = new Timer((o) =>
                        {
                            lock (_lock)
                            {
                                m_acknowledgeStartTimer.Dispose();
                                m_acknowledgeStartTimer = null;

                                if (!m_startAcknowledged)
                                {
                                    new ErrorBrowser(_browser, Controls, UIConfig, _browserInitialized).ShowErrorPage(false);
                                }
                            }
                        }, null, Config.UILoadAcknowledgeSec * 1000, Timeout.Infinite);
                    }

                    if (IsUrlReachable(url))
                    {
                        if (_grpcInitSync)
                        {
                            BrowserHelper.LoadUsingLoadingScreen(_browser, url);
                        }
                        else
                        {
                            BrowserHelper.LoadUsingLoadingAndWaitingScreen(_browser, url);
                        }
                    }
                    else
                    {
                        new ErrorBrowser(_browser, Controls, UIConfig, _browserInitialized).ShowErrorPage(false);
                    }
                }

                _lastCheckResult = true;
                _connectionChecker?.Start();
            });

            Thread.Sleep(100);
            if (_grpcInitSync)
                Program.SplashScreen.Invoke(action);
            else
                BeginInvoke(action);
        }

        private void Application_ApplicationExit(object sender, EventArgs e)
        {
            _connectionChecker?.Dispose();
            Cef.Shutdown();
        }

        private void InitializeCef()
        {
            Log.LogInformation("--> InitializeCef()");

            CefSettings settings = new CefSettings();
            var logFile = Path.GetTempPath() + "\\" + this.UIConfig.MainForm.LogFolderName + "\\log\\fab_" + DateTime.Now.ToString("yyyyMMdd") + ".log";
            settings.LogFile = logFile;
            settings.LogSeverity = LogSeverity.Disable;
            var cachePath = Path.GetTempPath() + "\\" + this.UIConfig.MainForm.LogFolderName + "\\cache";
            settings.CachePath = cachePath;
            settings.RegisterScheme(new CefCustomScheme
            {
                SchemeName = "localfolder",
                DomainName = "cefsharp"
            });

            if (!string.IsNullOrEmpty(Config.UserAgent))
            {
                Log.LogInformation($"--- UserAgent [{Config.UserAgent}]");
                settings.CefCommandLineArgs.Add("user-agent", Config.UserAgent);
            }

            settings.UncaughtExceptionStackSize = 1;
            settings.DisableGpuAcceleration();

            try
            {
                Directory.Delete(cachePath + "\\" + "Cache", true);
            }
            catch { }
            try
            {
                Directory.Delete(cachePath + "\\" + "Code Cache", true);
            }
            catch { }

            Cef.Initialize(settings);

            Log.LogInformation("<-- InitializeCef()");
        }

        private void InitializeChrome(string url)
        {
            Log.LogInformation("--> InitializeChrome()");
            Log.LogInformation($"--- url [{url}]");

            var requestHandler = new CustomRequestHandler();
            requestHandler.RenderProcessTerminatedEvent += OnCefSharpCrashEvent;

            _browser = new ChromiumWebBrowser(url)
            {
                Dock = DockStyle.Fill,
                MenuHandler = new CustomMenuHandler(),
                DragHandler = new CustomDragHandler(),
                RequestHandler = requestHandler,
                RenderProcessMessageHandler = requestHandler,
            };

            _browser.JavascriptObjectRepository.Settings.LegacyBindingEnabled = true;
            Log.LogInformation($"--- Set LegacyBindingEnabled={_browser.JavascriptObjectRepository.Settings.LegacyBindingEnabled}");

            Log.LogInformation("--- Adding IsBrowserInitializedChanged");
            _browser.IsBrowserInitializedChanged += OnBrowserInitializedChanged;

            Log.LogInformation("--- Adding LoadError");
            _browser.LoadError += OnBrowserLoadError;

            Log.LogInformation("--- Adding _browser to Controls");
            this.Controls.Add(_browser);

            Log.LogInformation("<-- InitializeChrome()");
        }

        private void OnCefSharpCrashEvent(object sender, CefTerminationStatus e)
        {
            Log.LogInformation("--> OnCefSharpCrashEvent()");

            var crashLog = new CefCrashLog()
            {
                Date = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss"),
                Status = e
            };
            File.WriteAllText(_cefCrashPath, JsonSerializer.Serialize(crashLog));

            Task.Run(() =>
            {
                uiCallToClose = true;

                Log.LogInformation("--- terminating gpnc");
                TerminateGPNC();

                Thread.Sleep(1000);

                Log.LogInformation("--- restarting");
                Application.Restart();

                Log.LogInformation("--- exit");
                Environment.Exit(0);
            });

            Log.LogInformation("<-- OnCefSharpCrashEvent()");
        }

        private void LoadWaitingScreen()
        {
            _browser.RegisterResourceHandler(@"localfolder://cefsharp/WaitingHtmlStyle.css", BrowserHelper.GetStreamResource(@"MegaTron.configs.WaitingHtmlStyle.css"), @"text/css");

            EventHandler<FrameLoadEndEventArgs> frameloaded = null;
            using (StreamReader str = new StreamReader(BrowserHelper.GetStreamResource(@"MegaTron.html.waiting.html")))
            {
                _browser.LoadHtml(str.ReadToEnd());
                _browser.FrameLoadEnd += frameloaded = new EventHandler<FrameLoadEndEventArgs>((o, a) =>
                {
                    _browser.UnRegisterResourceHandler(@"localfolder://cefsharp/WaitingHtmlStyle.css");
                    _browser.FrameLoadEnd -= frameloaded;
                });
            }
        }

        private bool IsPortOpen(string ip, int port)
        {
            Log.LogDebug($"--> IsPortOpen({ip},{port})");

            bool connect = true;
            using (TcpClient client = new TcpClient())
            {
                try
                {
                    client.Connect(ip, port);
                }
                catch (Exception ex)
                {
                    Log.LogDebug($"--- Error [{ex.Message}]");
                    connect = false;
                }
            }

            Log.LogDebug($"<-- IsPortOpen() => [{connect}]");
            return connect;
        }

        private void StartExternalLinkService()
        {
            Log.LogInformation("<-> StartExternalLinkService()");
            ExternalLinkService.ExternalLinkEvent += new EventHandler<ExternalLinkEventArgs>(OnExternalLinkEvent);
            ExternalLinkService.FilePickerEvent += new EventHandler<FilePickerEventArgs>(OnFilePickerEvent);
            ExternalLinkService.FlushTokensEvent += new EventHandler<EventArgs>(OnFlushTokens);
        }
        private void StartSupportService()
        {
            Log.LogInformation("<-> StartSupportService()");
            SupportService.SupportRequestEvent += new EventHandler(OnSupportEvent);
            SupportService.RestartMegatronEvent += new EventHandler(OnRestartMegatronEvent);
            SupportService.ExitMegatronEvent += new EventHandler(OnExitMegatronEvent);
            SupportService.MinimizeMegatronEvent += new EventHandler(OnMinimizeMegatronEvent);
            SupportService.EnableUIControlEvent += new EventHandler(OnEnableUIControl);
        }

        private void StartTrayNotificationService()
        {
            Log.LogInformation("<-> StartTrayNotificationService()");
            _trayNotificationService = new TrayNotificationService();
            _trayNotificationService.TrayNotificationEvent += new EventHandler<TrayNotificationEventArgs>(OnTrayNotification);
        }

        private bool IsGpncRunning()
        {
            return Process.GetProcesses().Any(p => p.ProcessName.Contains("gpnc"));
        }

        private bool StartGpncIfNecessary()
        {
            Log.LogInformation("--> StartGpncIfNecessary()");
            bool retVal = IsGpncRunning();

            Log.LogInformation($"--- IsGpncAlreadyRunning [{retVal}]");

            if (retVal == false)
            {
                retVal = RunController();
            }

            Log.LogInformation("<-- StartGpncIfNecessary()");
            return retVal;
        }

        /// <summary>
        /// Start making grpc connection.
        /// </summary>
        private bool StartGrpc()
        {
            bool retVal = false;
            Log.LogInformation("--> StartGrpc()");

            try
            {
                if (StartGpncIfNecessary())
                {
                    int i = 0;
                    ResponseCode responseCode;
                    do
                    {
                        (responseCode, LocalSettings settings) = ((IPrivateGrpcClientService)ClientService).Start();
                        Log.LogInformation($"--- ResponseCode [{responseCode}]");
                        switch (responseCode)
                        {
                            case ResponseCode.Error:
                                i++;
                                AsyncHelpers.RunSync(async () => await Task.Delay(1000));
                                break;

                            case ResponseCode.Ok:
                                ((IPrivateGrpcClientService)ClientService).DebugEvent += new EventHandler<DebugEventArgs>(OnDebugEvent);
                                ((IPrivateGrpcClientService)ClientService).InfoEvent += new EventHandler<InfoEventArgs>(OnInfoEvent);
                                ((IPrivateGrpcClientService)ClientService).GameSessionEvent += new EventHandler<GameSessionEventArgs>(OnGameSessionEvent);
                                ((IPrivateGrpcClientService)ClientService).GameLaunchedEvent += new EventHandler<GameLaunchedEventArgs>(OnGameLaunchedEvent);
                                ((IPrivateGrpcClientService)ClientService).InstalledGamesEvent += new EventHandler<InstalledGamesEventArgs>(OnInstalledGamesEvent);
                                ((IPrivateGrpcClientService)ClientService).WindowedStatsEvent += new EventHandler<WindowedStatsEventArgs>(OnWindowedStatsEvent);
                                ((IPrivateGrpcClientService)ClientService).MainConnnectionEvent += new EventHandler<MainConnnectionEventArgs>(OnMainConnnectionEvent);
                                ((IPrivateGrpcClientService)ClientService).ProxyLatencyEvent += new EventHandler<ProxyLatencyEventArgs>(OnProxyLatencyEvent);
                                ((IPrivateGrpcClientService)ClientService).GameStoppedEvent += new EventHandler<GameStoppedEventArgs>(OnGameStoppedEvent);
                                ((IPrivateGrpcClientService)ClientService).ControllerErrorEvent += new EventHandler<ControllerErrorEventArgs>(OnControllerErrorEvent);
                                ((IPrivateGrpcClientService)ClientService).DataLogEvent += new EventHandler<DataLogEventArgs>(OnDataLogEvent);
                                ((IPrivateGrpcClientService)ClientService).TracerouteEvent += new EventHandler<TracerouteEventArgs>(OnTracerouteEvent);
                                ((IPrivateGrpcClientService)ClientService).GameSessionCountersEvent += new EventHandler<GameSessionCountersEventArgs>(OnGameSessionCountersEvent);
                                ((IPrivateGrpcClientService)ClientService).TokenRenewedEvent += new EventHandler<TokenRenewedEventArgs>(OnTokenRenewedEvent);
                                ((IPrivateGrpcClientService)ClientService).UpdateInstalledGameEvent += new EventHandler<UpdateInstalledGameEventArgs>(OnUpdateInstalledGameEvent);
                                ((IPrivateGrpcClientService)ClientService).InstalledGameProgressEvent += new EventHandler<InstalledGameProgressEventArgs>(OnInstalledGameProgressEvent);

                                ((IPrivateGrpcClientService)ClientService).TokenEvent += new EventHandler<TokenEventArgs>(OnTokenEvent);
                                ((IPrivateGrpcClientService)ClientService).UpdateEvent += new EventHandler<UpdateEventArgs>(OnUpdateEvent);
                                ((IPrivateGrpcClientService)ClientService).UpdateProgressEvent += new EventHandler<UpdateProgressEventArgs>(OnUpdateProgressEvent);
                                ((IPrivateGrpcClientService)ClientService).ServerNotificationEvent += new EventHandler<ServerNotificationEventArgs>(OnServerNotificationEvent);
                                ((IPrivateGrpcClientService)ClientService).LocalSettingsEvent += new EventHandler<LocalSettingsEventArgs>(OnLocalSettingsEvent);
                                ((IPrivateGrpcClientService)ClientService).DSCPEvent += new EventHandler<DSCPEventArgs>(OnDSCPEvent);
                                ((IPrivateGrpcClientService)ClientService).AcknowledgeStartEvent += new EventHandler(OnAcknowledgeStartEvent);
                                ((IPrivateGrpcClientService)ClientService).ToggleUIModeEvent += new EventHandler<ToggleUIModeEventArgs>(OnToggleUIModeEvent);
                                ((IPrivateGrpcClientService)ClientService).SetLanguageEvent += new EventHandler<StringEventArgs>(OnSetLanguageEvent);
                                ((IPrivateGrpcClientService)ClientService).SetTrayIconModeEvent += new EventHandler<TrayIconModeArgs>(OnSetTrayIconModeEvent);
                                ((IPrivateGrpcClientService)ClientService).UploadLogFileEvent += new EventHandler<UploadLogFileArgs>(OnUploadLogFileEvent);

                                if (settings != null)
                                {
                                    this.SetLanguage(settings.ReferLanguage);
                                    Config.UILoadAcknowledgeSec = settings.UIAcknowledgeTimeOutSec;
                                }

                                retVal = true;
                                break;
                        }
                    } while (responseCode == ResponseCode.Error && i < MAX_GRPC_RETRIES);
                }
            }
            catch (Exception e)
            {
                Log.LogError($"--- Error [{e.Message}]");
            }

            Log.LogInformation("<-- StartGrpc()");
            return retVal;
        }

        /// <summary>
        /// Load GUI after start, getting some parameters from GRPC and setting the result on browser JavaScript
        /// </summary>
        private void LoadGUI()
        {
            Log.LogDebug("--> LoadGUI()");
            CefSharpSettings.WcfEnabled = true;

            _browser.JavascriptObjectRepository.Register("megatronConfig", this.MegaTronConfigService, false, BindingOptions.DefaultBinder);
            _browser.JavascriptObjectRepository.Register("goControllerGRCP", this.ClientService, true, BindingOptions.DefaultBinder);
            _browser.JavascriptObjectRepository.Register("trayNotificationService", _trayNotificationService, true, BindingOptions.DefaultBinder);
            _browser.JavascriptObjectRepository.Register("supportService", this.SupportService, true, BindingOptions.DefaultBinder);
            _browser.JavascriptObjectRepository.Register("browserService", this.ExternalLinkService, true, BindingOptions.DefaultBinder);

            _browser.FrameLoadEnd += OnBrowserFrameLoadEnd;

            GUILoaded = true;
            Log.LogDebug("<-- LoadGUI()");
        }

        /// <summary>
        /// Start GPNC. A new process is always created and started.
        /// </summary>
        private bool RunController()
        {
            Log.LogInformation("--> RunController()");

            Log.LogInformation($"--- ControllerExe [{Config.ControllerExe}]");
            Log.LogInformation($"--- ControllerArgs [{Config.ControllerArgs}]");
            Log.LogInformation($"--- ControllerShellVisible [{Config.ControllerShellVisible}]");

            var workingFolder = Directory.GetCurrentDirectory();
            Log.LogInformation($"--- Working Folder [{workingFolder}]");

            var exeFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            Log.LogInformation($"--- Executing Folder [{exeFolder}]");

            _controllerProcess = new Process();

            var args = Config.ControllerArgs;
            Log.LogInformation($"--- Checking combination");
            if ((InterceptKeys.IsKeyCombinationPressed(Keys.LControlKey) || InterceptKeys.IsKeyCombinationPressed(Keys.RControlKey)))
            {
                Log.LogInformation($"--- Control key is pressed");

                if (!args.Contains("-l=3"))
                {
                    args += " -l=3";
                    Log.LogInformation($"--- adding verbose log parameter: {args}");
                }
            }

            _controllerProcess.StartInfo.FileName = Path.Combine(exeFolder, Config.ControllerExe);
            _controllerProcess.StartInfo.Arguments = args;
            _controllerProcess.StartInfo.UseShellExecute = false;
            _controllerProcess.StartInfo.RedirectStandardOutput = true;
            _controllerProcess.StartInfo.RedirectStandardError = true;
            _controllerProcess.StartInfo.WindowStyle = Config.ControllerShellVisible ? ProcessWindowStyle.Normal : ProcessWindowStyle.Hidden;
            _controllerProcess.StartInfo.CreateNoWindow = Config.ControllerShellVisible == false;
            _controllerProcess.OutputDataReceived += new DataReceivedEventHandler(OnControllerOutputDataReceived);
            _controllerProcess.ErrorDataReceived += new DataReceivedEventHandler(OnControllerErrorDataReceived);

            bool retCode = _controllerProcess.Start();
            _controllerProcess.BeginOutputReadLine();
            _controllerProcess.BeginErrorReadLine();

            Log.LogInformation("<-- RunController()");
            return retCode;
        }

        /// <summary>
        /// Initialize Form icon and title using the configuration
        /// </summary>
        private void InitFormIcon()
        {
            this.SuspendLayout();

            this.Icon = Properties.Resources.app_ico;
            this.Text = this.UIConfig.MainForm.WindowText;

            this.ResumeLayout();
        }

        /// <summary>
        /// Initialize Tray icon and title using the configuration
        /// </summary>
        private void InitializeTrayIcon()
        {
            this.trayIcon.ContextMenuStrip = trayMenuStrip;

            TrayUpdateBindings();

            this.trayMenuItemOpen.Visible = UIConfig.TrayMenu.ItemOpenVisible;
            this.toolStripSeparator1.Visible = UIConfig.TrayMenu.ItemSeparator1Visible;
            this.trayMenuItemExit.Visible = UIConfig.TrayMenu.ItemExitVisible;
            this.trayIcon.Text = this.UIConfig.MainForm.TrayIconTooltip;
            this.trayIcon.Icon = Properties.Resources.tray_ico;
            this.trayIcon.Visible = true;
        }

        /// <summary>
        /// Handle async crash log from the controller.
        /// </summary>
        /// <param name="line"></param>
        private void AppendCrashLog(string line)
        {
            lock (_lock)
            {
                if (_crashLog == null)
                {
                    _crashLog = new List<string>();
                    _timer = new Timer(obj =>
                    {
                        lock (_lock)
                        {
                            SendCrashLog();
                            SendSupportLogs();

                            _timer.Dispose();
                            _timer = null;
                            _crashLog = null;
                        }
                    }, null, CRASH_LOG_DELAY, Timeout.Infinite);
                }

                _crashLog.Add(line);
            }
        }

        private void SendCrashLog()
        {
            Log.LogInformation("--> SendCrashLog()");
            var obj = new { DeviceID = GetDeviceID(), CrashLog };
            Task.Run(() => CrashService.PostCrashLogsAsync(obj)).ContinueWith((task) =>
            {
                Log.LogInformation("<-- SendCrashLog()");
            });
        }

        /// <summary>
        /// Send diagnostic support log with not authentication
        /// </summary>
        private void SendSupportLogs()
        {
            Log.LogInformation("--> SendSupportLogs()");
            var message = new SupportRequest
            {
                DeviceID = GetDeviceID(),
                Files = GetLatestLogFiles()
            };

            Task.Run(() => SupportService.ProcessSupportRequest(message).ContinueWith((task) =>
            {
                Log.LogInformation("<-- SendSupportLogs()");
            }));
        }

        private string GetDeviceID()
        {
            var retVal = ((IPrivateGrpcClientService)ClientService).GetDeviceID();
            if (string.IsNullOrEmpty(retVal))
            {
                retVal = DeviceUtils.GetDeviceID();
            }

            return retVal;
        }

        private void ToggleTrayIconMenu(bool visible)
        {
            Log.LogInformation($"<-> ToggleTrayIconMenu({visible})");
            if (visible)
            {
                this.trayIcon.ContextMenuStrip.Close();
            }
            else
            {
                this.trayIcon.ContextMenuStrip.Show(Control.MousePosition);
            }
        }

        private IEnumerable<string> GetAllLogFiles(string path)
        {
            List<string> files = new();
            files.AddRange(Directory.GetFiles(path, "*.log"));
            files.AddRange(Directory.GetFiles(path, "*.xl"));

            return files;
        }

        private string GetTenantID()
        {
            var retVal = ((IPrivateGrpcClientService)ClientService).GetTenantID();
            if (string.IsNullOrEmpty(retVal))
            {
                retVal = Config.Tenant;
            }

            return retVal;
        }

        /// <summary>
        /// Get the most recent log file of each type to send for support.
        /// </summary>
        /// <returns></returns>
        private string[] GetLatestLogFiles()
        {
            List<string> retVal = new();
            string logPath = Path.GetTempPath() + "\\" + this.UIConfig.MainForm.LogFolderName + "\\log";
            List<LogFileWrapper> files = new();

            var allFiles = GetAllLogFiles(logPath);
            foreach (var filePath in allFiles)
            {
                var fileName = Path.GetFileName(filePath);
                var fileNameWithouExtension = Path.GetFileNameWithoutExtension(filePath);

                var type = LogFileTypeExtension.GetFromLogFilePath(fileName);
                var timestamp = LogFileTypeExtension.GetTimestampFromPath(fileNameWithouExtension);

                if (type != LogFileType.Unknown)
                {
                    files.Add(new LogFileWrapper()
                    {
                        Type = type,
                        Path = filePath,
                        Timestamp = timestamp
                    });
                }
            }

            var latestFiles = files.GroupBy(x => x.Type, (x, y) => new { Key = x, Value = y.OrderByDescending(z => z.Timestamp).FirstOrDefault() });
            retVal.AddRange(latestFiles.Select(m => m.Value.Path));

            this.Log.LogInformation("<-> GetLatestLogFiles() => [" + string.Join(",", retVal) + "]");

            return retVal.ToArray();
        }

        private void ShowWindow()
        {
            WinApi.ShowToFront(this, this.Handle);
            this.Invalidate(true);
            this.Update();
        }

        private int GetPortFromSchema(string schema)
        {
            switch (schema.ToLower())
            {
                case "https":
                    return 443;
                case "http":
                default:
                    return 80;
            }
        }

        private (string, int) ParseLocalUrl(string url)
        {
            int port = -1;
            string ip = string.Empty;

            Regex regex = new Regex("^(([^:/?#]+):)?(//([^/?#]*))?([^?#]*)(\\?([^#]*))?(#(.*))?");
            Match m = regex.Match(url);

            if (m.Success)
            {
                port = GetPortFromSchema(m.Groups[2].ToString());
                var domain = m.Groups[4].ToString().Split(':');
                if (domain.Length > 0)
                {
                    ip = domain[0];
                    if (domain.Length == 2 && int.TryParse(domain[1], out var p))
                        port = p;
                }
            }

            return (ip, port);
        }

        /// <summary>
        /// Check if the corresponding url is reachable and can be contacted.
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private bool IsUrlReachable(string url)
        {
            bool retVal = false;

            try
            {
                var (ip, port) = this.ParseLocalUrl(url);

                if (!string.IsNullOrEmpty(ip) && port > 0)
                {
                    retVal = IsPortOpen(ip, port);
                }
            }
            catch (Exception ex)
            {
                this.Log.LogWarning($"<-> IsUrlReachable({url}) Error [{ex.Message}]");
            }

            this.Log.LogInformation($"<-> IsUrlReachable({url}) => [{retVal}]");
            return retVal;
        }

        public void LoadCustomUrl(string customUrl)
        {
            string url = ProcessUrl(customUrl);
            if (url != null)
            {
                if (_browser.IsBrowserInitialized)
                {
                    BrowserHelper.LoadUsingLoadingScreen(_browser, url);
                }
                else
                {
                    EventHandler handler = null;
                    _browser.IsBrowserInitializedChanged += handler = new EventHandler((o, a) =>
                    {
                        _browser.Invoke(new Action(() =>
                        {
                            BrowserHelper.LoadUsingLoadingScreen(_browser, url);
                            _browser.IsBrowserInitializedChanged -= handler;
                        }));
                    });
                }
            }
        }

        private string ProcessUrl(string urlString)
        {
            if (string.IsNullOrWhiteSpace(urlString))
            {
                return null;
            }

            try
            {
                var url = new UriBuilder(urlString);
                if (string.IsNullOrWhiteSpace(this.Config.UrlScheme) || string.IsNullOrWhiteSpace(this.Config.UrlHost) || string.IsNullOrEmpty(this.UIConfig.CustomUrlProtocol.TargetSchemeAndHost))
                {
                    return null;
                }

                if (url.Scheme.Equals(this.Config.UrlScheme.ToLowerInvariant()) && url.Host.Equals(this.Config.UrlHost.ToLowerInvariant()) && this.UIConfig.CustomUrlProtocol.ValidPaths?.Length >= 1 && this.UIConfig.CustomUrlProtocol.ValidPaths.Any((string p) => urlString.Contains(p)))
                {
                    UriBuilder redirectedUrl = new UriBuilder(this.UIConfig.CustomUrlProtocol.TargetSchemeAndHost);
                    url.Scheme = redirectedUrl.Scheme;
                    url.Host = redirectedUrl.Host;
                    return url.ToString();
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        private void OnConnectionCheckResult(bool result)
        {
            if (_lastCheckResult != result)
            {
                _lastCheckResult = result;
                if (result)
                {
                    Log.LogInformation("<-> OnConnectionCheckResult - restoring GUI at: " + (_currentUrl ?? Config.WebUrl));
                    BrowserHelper.LoadUsingLoadingScreen(_browser, _currentUrl ?? Config.WebUrl);
                }
                else
                {
                    if (_browser == null)
                    {
                        _currentUrl = null;
                    }
                    else
                    {
                        _currentUrl = _browser?.GetBrowser()?.MainFrame?.Url;
                    }

                    Log.LogInformation("<-> OnConnectionCheckResult - loading wait screen, current GUI location: " + _currentUrl);

                    LoadWaitingScreen();
                }
            }
        }

        private void Relocate(Point location, Size size)
        {
            WinApi.SetWindowPos(new HandleRef(this, this.Handle), WinApi.HWND_NOTOPMOST,
                location.X, location.Y, size.Width, size.Height,
                SetWindowPosFlags.ShowWindow);
        }

        private void ToggleUIMode(UIMode mode, Size size)
        {
            if (m_uiMode == mode)
            {
                return;
            }

            switch (mode)
            {
                case UIMode.Main:
                    m_uiMode = mode;
                    Relocate(m_savedLocation, m_savedSize);
                    this.MinimumSize = new Size(this.Config.MinFormWidth, this.Config.MinFormHeight);
                    ThemeResolutionService.ApplicationThemeName = FRAME_THEME_MAIN;
                    break;

                case UIMode.Mini:
                    m_uiMode = mode;
                    m_savedSize = this.Size;
                    m_savedLocation = this.Location;
                    this.MinimumSize = new Size(0, 0);
                    var currentResolution = Screen.FromControl(this).WorkingArea;
                    Relocate(new Point(currentResolution.Width - size.Width, currentResolution.Height - size.Height), size);
                    ThemeResolutionService.ApplicationThemeName = FRAME_THEME_MINI;
                    break;

                default:
                    Log.LogWarning($"<-> ToggleUIMode() - unsupported UIMode value provided: {mode}, ignoring");
                    break;
            }
        }

        private void ToggleTrayIconMode(TrayIconMode mode, string message)
        {
            switch (mode)
            {
                case TrayIconMode.Default:
                    trayIcon.Icon = Properties.Resources.tray_ico;
                    break;

                case TrayIconMode.Learning:
                    trayIcon.Icon = Properties.Resources.tray_learning;
                    break;

                case TrayIconMode.Connected:
                    trayIcon.Icon = Properties.Resources.tray_connected;
                    break;

                case TrayIconMode.Disconnected:
                    trayIcon.Icon = Properties.Resources.tray_disconnected;
                    break;

                case TrayIconMode.Nointernet:
                    trayIcon.Icon = Properties.Resources.tray_nointernet;
                    break;

                case TrayIconMode.DownloadUpdate:
                    trayIcon.Icon = Properties.Resources.tray_update;
                    break;

                case TrayIconMode.Error:
                    trayIcon.Icon = Properties.Resources.tray_error;
                    break;

                case TrayIconMode.Warning:
                    trayIcon.Icon = Properties.Resources.tray_warning;
                    break;

                case TrayIconMode.Information:
                    trayIcon.Icon = Properties.Resources.tray_information;
                    break;

                case TrayIconMode.NeedAction:
                    trayIcon.Icon = Properties.Resources.tray_needaction;
                    break;

                case TrayIconMode.Attention:
                    trayIcon.Icon = Properties.Resources.tray_attention;
                    break;

                default:
                    Log.LogWarning($"<-> ToggleTrayIconMode() - unsupported TrayIconMode value provided: {mode}, ignoring");
                    break;
            }

            trayIcon.Text = message ?? UIConfig.MainForm.TrayIconTooltip;
        }

        private void TrayUpdateBindings()
        {
            trayMenuItemOpen.Text = StringHelper.FormatAppName(AppMessages.TrayMenuOpen, UIConfig);
            trayMenuItemExit.Text = AppMessages.TrayMenuExit;
        }

        private void SetLanguage(string lang)
        {
            CultureInfo ci = CultureInfo.GetCultureInfo(DEFAULT_CULTURE_LCID);

            if (Program.LOCALIZED_CULTURES.Contains(lang))
            {
                try
                {
                    if (lang.Contains("_"))
                        lang = lang.Replace('_', '-');
                    ci = CultureInfo.GetCultureInfo(lang);
                }
                catch { }
            }
            else
            {
                this.Log.LogWarning("Unsupported language selected: " + lang + ", setting default");
            }

            this.Log.LogInformation($"Setting language to: {ci.LCID} - {ci.DisplayName}");

            Application.CurrentCulture = ci;
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
            CultureInfo.DefaultThreadCurrentCulture = ci;
            CultureInfo.DefaultThreadCurrentUICulture = ci;

            TrayUpdateBindings();
        }

        private void TerminateGPNC()
        {
            Log.LogInformation("--> Terminating GPNC()");
            try
            {
                lock (ClientService)
                {
                    if (m_gpncTerminated == false)
                    {
                        ((IPrivateGrpcClientService)ClientService).DebugEvent -= new EventHandler<DebugEventArgs>(OnDebugEvent);
                        ((IPrivateGrpcClientService)ClientService).InfoEvent -= new EventHandler<InfoEventArgs>(OnInfoEvent);
                        ((IPrivateGrpcClientService)ClientService).GameSessionEvent -= new EventHandler<GameSessionEventArgs>(OnGameSessionEvent);
                        ((IPrivateGrpcClientService)ClientService).GameLaunchedEvent -= new EventHandler<GameLaunchedEventArgs>(OnGameLaunchedEvent);
                        ((IPrivateGrpcClientService)ClientService).InstalledGamesEvent -= new EventHandler<InstalledGamesEventArgs>(OnInstalledGamesEvent);
                        ((IPrivateGrpcClientService)ClientService).WindowedStatsEvent -= new EventHandler<WindowedStatsEventArgs>(OnWindowedStatsEvent);
                        ((IPrivateGrpcClientService)ClientService).MainConnnectionEvent -= new EventHandler<MainConnnectionEventArgs>(OnMainConnnectionEvent);
                        ((IPrivateGrpcClientService)ClientService).ProxyLatencyEvent -= new EventHandler<ProxyLatencyEventArgs>(OnProxyLatencyEvent);
                        ((IPrivateGrpcClientService)ClientService).GameStoppedEvent -= new EventHandler<GameStoppedEventArgs>(OnGameStoppedEvent);
                        ((IPrivateGrpcClientService)ClientService).ControllerErrorEvent -= new EventHandler<ControllerErrorEventArgs>(OnControllerErrorEvent);
                        ((IPrivateGrpcClientService)ClientService).DataLogEvent -= new EventHandler<DataLogEventArgs>(OnDataLogEvent);
                        ((IPrivateGrpcClientService)ClientService).TracerouteEvent -= new EventHandler<TracerouteEventArgs>(OnTracerouteEvent);
                        ((IPrivateGrpcClientService)ClientService).GameSessionCountersEvent -= new EventHandler<GameSessionCountersEventArgs>(OnGameSessionCountersEvent);
                        ((IPrivateGrpcClientService)ClientService).UpdateInstalledGameEvent -= new EventHandler<UpdateInstalledGameEventArgs>(OnUpdateInstalledGameEvent);
                        ((IPrivateGrpcClientService)ClientService).InstalledGameProgressEvent -= new EventHandler<InstalledGameProgressEventArgs>(OnInstalledGameProgressEvent);

                        ((IPrivateGrpcClientService)ClientService).TokenEvent -= new EventHandler<TokenEventArgs>(OnTokenEvent);
                        ((IPrivateGrpcClientService)ClientService).UpdateEvent -= new EventHandler<UpdateEventArgs>(OnUpdateEvent);
                        ((IPrivateGrpcClientService)ClientService).UpdateProgressEvent -= new EventHandler<UpdateProgressEventArgs>(OnUpdateProgressEvent);
                        ((IPrivateGrpcClientService)ClientService).ServerNotificationEvent -= new EventHandler<ServerNotificationEventArgs>(OnServerNotificationEvent);
                        ((IPrivateGrpcClientService)ClientService).LocalSettingsEvent -= new EventHandler<LocalSettingsEventArgs>(OnLocalSettingsEvent);
                        ((IPrivateGrpcClientService)ClientService).TokenRenewedEvent -= new EventHandler<TokenRenewedEventArgs>(OnTokenRenewedEvent);
                        ((IPrivateGrpcClientService)ClientService).DSCPEvent -= new EventHandler<DSCPEventArgs>(OnDSCPEvent);
                        ((IPrivateGrpcClientService)ClientService).AcknowledgeStartEvent -= new EventHandler(OnAcknowledgeStartEvent);
                        ((IPrivateGrpcClientService)ClientService).ToggleUIModeEvent -= new EventHandler<ToggleUIModeEventArgs>(OnToggleUIModeEvent);
                        ((IPrivateGrpcClientService)ClientService).SetLanguageEvent -= new EventHandler<StringEventArgs>(OnSetLanguageEvent);
                        ((IPrivateGrpcClientService)ClientService).SetTrayIconModeEvent -= new EventHandler<TrayIconModeArgs>(OnSetTrayIconModeEvent);
                        ((IPrivateGrpcClientService)ClientService).UploadLogFileEvent -= new EventHandler<UploadLogFileArgs>(OnUploadLogFileEvent);

                        ((IPrivateGrpcClientService)ClientService).Stop();
                        m_gpncTerminated = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogError($"--> Terminating GPNC() error: {ex}");
            }
            Log.LogInformation("<-- Terminating GPNC()");
        }

        protected override void WndProc(ref Message m)
        {
            // If this is WM_COPYDATA, our custom URL has been posted (to TargetURL), redirect it to the (server's) WebURL
            if (m.Msg == WinApi.WM_COPYDATA)
            {
                WinApi.COPYDATASTRUCT cds = (WinApi.COPYDATASTRUCT)m.GetLParam(typeof(WinApi.COPYDATASTRUCT));
                LoadCustomUrl(cds.lpData);
            }
            //If this is WM_SHOWME message, we need to activate the message
            else if (m.Msg == SingleInstance.WM_SHOWFIRSTINSTANCE)
            {
                ShowWindow();
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs args)
        {
            Log.LogInformation("--> OnFormClosing()");
            if (isEnableUIControl && isGRPCLoaded)
            {
                // Cancel the Closing event from closing the form.
                if (!uiCallToClose && args.CloseReason == CloseReason.UserClosing)
                {
                    // Cancel the Close
                    args.Cancel = true;

                    _browser.CallVuejsFunction(new { type = "exitByX", data = "User click exit from main windows" });
                }
                else
                {
                    // Continue closing
                    base.OnFormClosing(args);
                }
            }
            else {
                //user initiated quit
                if (args.CloseReason == CloseReason.UserClosing)
                {
                    args.Cancel = true;
                    this.Visible = false;
                }
                else
                {
                    base.OnFormClosing(args);
                }
            }
            Log.LogInformation("<-- OnFormClosing()");
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Log.LogInformation("--> OnFormClosed()");
            base.OnFormClosed(e);

            TerminateGPNC();

            #region ExternalLinkService
            try
            {
                this.Log.LogInformation("--- Removing ExternalLinkService events");
                if (ExternalLinkService != null)
                {
                    ExternalLinkService.FilePickerEvent -= new EventHandler<FilePickerEventArgs>(OnFilePickerEvent);
                    ExternalLinkService.ExternalLinkEvent -= new EventHandler<ExternalLinkEventArgs>(OnExternalLinkEvent);
                    ExternalLinkService.FlushTokensEvent -= new EventHandler<EventArgs>(OnFlushTokens);
                }
                else
                {
                    this.Log.LogInformation("--- ExternalLinkService is null");
                }
            }
            catch (Exception ex)
            {
                Log.LogError($"--> Removing ExternalLinkService events error: {ex}");
            }
            #endregion

            #region SupportService
            try
            {
                this.Log.LogInformation("--- Removing SupportService events");
                if (SupportService != null)
                {
                    SupportService.SupportRequestEvent -= new EventHandler(OnSupportEvent);
                    SupportService.RestartMegatronEvent -= new EventHandler(OnRestartMegatronEvent);
                    SupportService.ExitMegatronEvent -= new EventHandler(OnExitMegatronEvent);
                    SupportService.EnableUIControlEvent -= new EventHandler(OnEnableUIControl);
                    SupportService.MinimizeMegatronEvent -= new EventHandler(OnMinimizeMegatronEvent);
                }
                else
                {
                    this.Log.LogInformation("--- SupportService is null");
                }
            }
            catch (Exception ex)
            {
                Log.LogError($"--> Removing SupportService events error: {ex}");
            }
            #endregion

            #region TrayNotificationService
            try
            {
                this.Log.LogInformation("--- Removing _trayNotificationService events");
                if (_trayNotificationService != null)
                {
                    _trayNotificationService.TrayNotificationEvent -= new EventHandler<TrayNotificationEventArgs>(OnTrayNotification);
                }
                else
                {
                    this.Log.LogInformation("--- _trayNotificationService is null");
                }
            }
            catch (Exception ex)
            {
                Log.LogError($"--> Removing _trayNotificationService events error: {ex}");
            }
            #endregion

            #region ControllerProcess
            try
            {
                this.Log.LogInformation("--- Removing _controllerProcess events");
                if (_controllerProcess != null)
                {
                    _controllerProcess.OutputDataReceived -= new DataReceivedEventHandler(OnControllerOutputDataReceived);
                    _controllerProcess.ErrorDataReceived -= new DataReceivedEventHandler(OnControllerErrorDataReceived);
                }
                else
                {
                    this.Log.LogInformation("--- _controllerProcess is null");
                }
            }
            catch (Exception ex)
            {
                Log.LogError($"--> Removing _controllerProcess events error: {ex}");
            }
            #endregion

            trayIcon.Visible = false;

            try
            {
                if (!_controllerProcess?.HasExited ?? false)
                {
                    this.Log.LogInformation("--- Wait for exit in 5 seconds");
                    _controllerProcess.WaitForExit(5000);
                }
            }
            catch { }

            Log.LogInformation("<-- OnFormClosed()");
        }

        private void OnBrowserInitializedChanged(object sender, EventArgs e)
        {
            Log.LogInformation("--> OnBrowserInitializedChanged()");
            _browserInitialized.Set();
            _browser.SetZoomLevel(1);
            if (Config.Debug)
            {
                this.Invoke(new Action(() =>
                {
                    _browser.ShowDevTools();
                }));
            }
            Log.LogInformation($"--- DeviceDpi [{_browser.DeviceDpi}]");
            Log.LogInformation($"--- Padding [{_browser.Padding.Left},{_browser.Padding.Top},{_browser.Padding.Right},{_browser.Padding.Bottom}]");
            Log.LogInformation("<-- OnBrowserInitializedChanged()");
        }

        private void OnBrowserLoadError(object sender, LoadErrorEventArgs args)
        {
            if (args.ErrorCode == CefErrorCode.NetworkChanged)
            {
                Log.LogWarning($"<-> OnBrowserLoadError({args.ErrorCode}, {args.ErrorText}, {args.FailedUrl}) => Reloading");
                _browser.Reload();
            }
            else if (args.ErrorCode == CefErrorCode.Aborted || UIConfig.MainForm.IgnoreBrowserLoadError || args.Frame.IsMain == false)
            {
                Log.LogWarning($"<-> OnBrowserLoadError({args.ErrorCode}, {args.ErrorText}, {args.FailedUrl}) => IGNORED!");
                // Ignore this error, this is an user generated error
                // Possible errors are aborting de page load due to user shortcuts or control page about allowing or denie to paste Clipboard text over a paste button
            }
            else
            {
                if (this.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)(() => { OnBrowserLoadError(sender, args); }));
                    return;
                }

                Log.LogWarning($"<-> OnBrowserLoadError({args.ErrorCode}, {args.ErrorText}, {args.FailedUrl})");

                new ErrorBrowser(_browser, Controls, UIConfig, _browserInitialized).ShowErrorPage(args.ErrorCode);
            }
        }

        private void OnBrowserFrameLoadEnd(object sender, FrameLoadEndEventArgs args)
        {
            Log.LogInformation("--> OnBrowserFrameLoadEnd()");

            Log.LogInformation($"--- IsMain [{args.Frame.IsMain}]");
            if (args.Frame.IsMain)
            {
                Log.LogInformation("--- Url [" + args.Frame.Url + "]");

                uiCallToClose = args.Frame.Url.ToLowerInvariant().Contains("//razerid.razer.com/");
                if (!IsSameOrigin(args.Frame.Url, Config.WebUrl) && !IsSameOrigin(args.Frame.Url, UIConfig.CustomUrlProtocol.TargetSchemeAndHost))
                {
                    Log.LogWarning("<-- OnBrowserFrameLoadEnd() - not the web UI's origin, nothing sent");
                    return;
                }

                var deviceId = ((IPrivateGrpcClientService)ClientService).GetDeviceID();
                var tenantId = ((IPrivateGrpcClientService)ClientService).GetTenantID();
                var token = ((IPrivateGrpcClientService)ClientService).GetAccessToken();
                var version = ((IPrivateGrpcClientService)ClientService).GetVersion();
                var logLevel = ((IPrivateGrpcClientService)ClientService).GetLogLevel();
                var logFileDir = ((IPrivateGrpcClientService)ClientService).GetLogFileDir();

                Log.LogInformation("--- deviceID [" + deviceId + "]");
                Log.LogInformation("--- tenantID [" + tenantId + "]");
                Log.LogInformation("--- accessToken [" + (string.IsNullOrEmpty(token) ? string.Empty : "***") + "]");
                Log.LogInformation("--- version [" + version + "]");

                _browser.CallVuejsFunction(new
                {
                    type = "info",
                    data = "connection with grpc server successful",
                    responseCode = ResponseCode.Ok,
                    response = ResponseCode.Ok.ToString().ToUpper()
                });

                _browser.CallVuejsFunction(new
                {
                    type = "config",
                    deviceID = deviceId,
                    tenant = tenantId,
                    token = token,
                    clientStatusTrace = logLevel,
                    clientLogDir = logFileDir,
                    controllerVersion = version,
                    debug = Config.Debug,
                    authUsername = Config.GuiConfig.AuthUsername,
                    authPassword = Config.GuiConfig.AuthPassword,
                    brandingUsername = Config.GuiConfig.BrandingUsername,
                    brandingPassword = Config.GuiConfig.BrandingPassword,
                    surveyUsername = Config.GuiConfig.SurveyUsername,
                    surveyPassword = Config.GuiConfig.SurveyPassword,
                    supportUsername = Config.GuiConfig.SupportUsername,
                    supportPassword = Config.GuiConfig.SupportPassword,
                    supportLogUrl = Config.GuiConfig.SupportLogUrl,
                    fapiUrl = Config.GuiConfig.FAPIUrl,
                    recordUrl = Config.GuiConfig.RecordUrl,
                    spinnerColor = Config.GuiConfig.SpinnerColor,
                    ga4Key = Config.GuiConfig.GA4Key,
                    mpKey = Config.GuiConfig.MPKey,
                    hjKey = Config.GuiConfig.HJKey,
                    clientID = Config.GuiConfig.ClientID,
                    firstRunUrl = Config.GuiConfig.FirstRunUrl,
                    usingOAuth = Config.GuiConfig.UsingOAuth,
                    razerClientID = Config.GuiConfig.RazerClientID,
                    showUserDetails = Config.GuiConfig.ShowUserDetails,
                    copyrightNotice = Config.GuiConfig.CopyrightNotice,
                    brand = Config.GuiConfig.Brand
                });

                ((IPrivateGrpcClientService)ClientService).GetNotifications();
            }

            Log.LogInformation("<-- OnBrowserFrameLoadEnd()");
        }

        private void OnWindowedStatsEvent(object sender, WindowedStatsEventArgs args)
        {
            Log.LogInformation($"OnWindowedStatsEvent({args})");
            _browser.CallVuejsFunction(new
            {
                type = (args.Type == WindowedStatsType.Stream) ? "streamwindowedstats" : "windowedstats",
                windowSize = args.WindowSize,
                networkRates = args.NetworkRates,
                totals = args.Totals,
                metrics = args.Metrics,
                display = args.Display
            });
        }

        private void OnInstalledGamesEvent(object sender, InstalledGamesEventArgs args)
        {
            Log.LogInformation($"<-> OnInstalledGamesEvent({args})");

            _browser.CallVuejsFunction(new
            {
                type = "installedgames",
                data = args.Games
            });
        }

        private void OnGameLaunchedEvent(object sender, GameLaunchedEventArgs args)
        {
            Log.LogInformation($"<-> OnGameLaunchedEvent({args})");

            _browser.CallVuejsFunction(new Dictionary<string, object>
            {
                ["type"] = "launch",
                ["data"] = "game has launched",
                ["gameSessionID"] = args.GameSessionID,
                ["deviceID"] = args.DeviceID,
                ["gameID"] = args.AppMetaID,
                ["ConfigID"] = args.ConfigID,
                ["Url"] = args.AppMetaCoverURL,
                ["Name"] = args.Name,
                ["Type"] = args.Type.ToString()
            });
        }

        private void OnGameSessionEvent(object sender, GameSessionEventArgs args)
        {
            Log.LogInformation($"<-> OnGameSessionEvent({args})");

            _browser.CallVuejsFunction(new
            {
                type = "gamestat",
                data = "Get Game Session ID",
                gameSessionID = args.GameSessionID,
                appMetaID = args.AppMetaID,
                configID = args.ConfigID,
                responseCode = args.ResponseCode,
                response = args.ResponseCode,
                responseMsg = args.ResponseCode.ToString().ToUpper()
            });
        }

        private void OnTokenEvent(object sender, TokenEventArgs args)
        {
            Log.LogInformation($"<-> OnTokenEvent({args})");

            _browser.CallVuejsFunction(new
            {
                type = "gettoken",
                responseCode = args.ResponseCode,
                token = args.Token,
                response = args.ResponseCode,
                responseMsg = args.ResponseCode.ToString().ToUpper()
            });
        }

        private void OnUpdateEvent(object sender, UpdateEventArgs args)
        {
            Log.LogInformation($"<-> OnUpdateEvent({args})");

            _browser.CallVuejsFunction(new
            {
                type = "updateresult",
                responseCode = args.ResponseCode,
                state = args.VersionState,
                versionNo = args.NewVersion,
                releaseNotes = args.ReleaseNotes,
                downloadUrl = args.DownloadUrl,
                response = args.ResponseCode,
                responseMsg = args.ResponseCode.ToString().ToUpper()
            });
        }

        private void OnUpdateProgressEvent(object sender, UpdateProgressEventArgs args)
        {
            Log.LogInformation($"<-> OnUpdateProgressEvent({args})");

            _browser.CallVuejsFunction(new
            {
                type = "updateprogress",
                category = args.StatsType,
                bytes = args.DownloadedStats
            });
        }

        private void OnLocalSettingsEvent(object sender, LocalSettingsEventArgs args)
        {
            Log.LogInformation($"<-> OnLocalSettingsEvent({args})");

            try
            {
                var fileInfo = new FileInfo(_cefCrashPath);
                if (fileInfo.Exists && fileInfo.Length < 1000)
                {
                    var crashLog = JsonSerializer.Deserialize<CefCrashLog>(File.ReadAllText(_cefCrashPath));
                    _browser.CallVuejsFunction(new
                    {
                        type = "cefcrash",
                        date = crashLog.Date,
                        status = crashLog.Status.ToString()
                    });

                    fileInfo.Delete();
                }
            }
            catch { }

            _browser.CallVuejsFunction(new
            {
                type = "localsettings",
                command = args.EvenType == GrpcClientEventType.Get ? "get" : "set",
                responseCode = args.ResponseCode,
                settings = args.Settings,
                response = args.ResponseCode,
                responseMsg = args.ResponseCode.ToString().ToUpper()
            });
        }

        private void OnServerNotificationEvent(object sender, ServerNotificationEventArgs args)
        {
            Log.LogInformation($"<-> OnServerNotificationEvent({args})");

            _browser.CallVuejsFunction(new
            {
                type = "servernotification",
                data = args.Data
            });
        }

        private void OnInfoEvent(object sender, InfoEventArgs args)
        {
            string stat = string.Empty;

            Log.LogDebug($"<-> OnInfoEvent({args})");

            switch (args.EvenType)
            {
                case GrpcClientEventType.InitToken:
                    stat = "sending token to controller";
                    break;

                case GrpcClientEventType.LaunchGame:
                    stat = "triggered launchGame";
                    break;

                case GrpcClientEventType.StopGame:
                    stat = "triggered stopGame";
                    break;

                case GrpcClientEventType.StreamWindowedStatsStart:
                    stat = "Streamed windowed stats starting asynchronously";
                    break;

                case GrpcClientEventType.StreamWindowedStatsStop:
                    stat = "Streamed windowed stats sopped";
                    break;

                case GrpcClientEventType.HistoricalWindowedStats:
                    stat = "Historical windowed stats";
                    break;

                case GrpcClientEventType.GetNotifications:
                    stat = "incoming GetNotifications";
                    break;

                case GrpcClientEventType.GetLatestInstalledGames:
                    stat = "LoadInstalledGames";
                    break;

                case GrpcClientEventType.Logout:
                    var manager = this._browser.GetCookieManager();
                    manager.FlushStore(new FlushCookiesCallbackHandler(this));
                    break;

                case GrpcClientEventType.SortByPing:
                    stat = "Sort by ping";
                    break;

                case GrpcClientEventType.Traceroute:
                    stat = "Traceroute";
                    break;

                case GrpcClientEventType.GameSessionCounters:
                    stat = "Game session counters";
                    break;

                case GrpcClientEventType.AutoStart:
                    stat = "AutoStart";
                    break;

                case GrpcClientEventType.AutoHook:
                    stat = "AutoHook";
                    break;
            }

            if (args.EvenType == GrpcClientEventType.Heartbeat)
            {
                _browser.CallVuejsFunction(new
                {
                    type = "heartbeat",
                    data = "incoment heartbeat",
                    responseCode = args.ResponseCode,
                    response = args.ResponseCode.ToString().ToUpper()
                });
                return;
            }

            if (!string.IsNullOrEmpty(stat))
            {
                _browser.CallVuejsFunction(new
                {
                    type = "info",
                    data = stat,
                    responseCode = args.ResponseCode,
                    response = args.ResponseCode.ToString().ToUpper()
                });
            }
        }

        private void OnDebugEvent(object sender, DebugEventArgs args)
        {
            Log.LogInformation($"--> OnDebugEvent({args})");
            Log.LogInformation($"--- Debug [{Config.Debug}]");
            Log.LogInformation("--- Unable to show console in a release build");
            Log.LogInformation($"<-- OnDebugEvent({args})");
        }

        private void OnMainConnnectionEvent(object sender, MainConnnectionEventArgs args)
        {
            Log.LogInformation($"<-> OnMainConnnectionEvent({args})");

            _browser.CallVuejsFunction(new
            {
                type = "conestablished",
                data = "Connection has been established",
                connectionID = args.Data.ConnectionID,
                totalConnection = args.Data.TotalConnection,
                proxies = args.Data.Proxies,
                direct = args.Data.Direct
            });
        }

        private void OnDataLogEvent(object sender, DataLogEventArgs args)
        {
            Log.LogInformation($"<-> OnDataLogEvent({args})");

            _browser.CallVuejsFunction(new
            {
                type = "datalog",
                data = args.Data
            });
        }

        private void OnGameStoppedEvent(object sender, GameStoppedEventArgs args)
        {
            Log.LogInformation($"<-> OnGameStoppedEvent({args})");

            _browser.CallVuejsFunction(new
            {
                type = "gamestopped",
                data = args.Data
            });
        }

        private void OnControllerErrorEvent(object sender, ControllerErrorEventArgs args)
        {
            Log.LogInformation($"<-> OnControllerErrorEvent({args})");

            _browser.CallVuejsFunction(new
            {
                type = "controllererror",
                data = args.Data
            });
        }

        private void OnProxyLatencyEvent(object sender, ProxyLatencyEventArgs args)
        {
            Log.LogInformation($"<-> OnProxyLatencyEvent({args})");

            _browser.CallVuejsFunction(new
            {
                type = "proxysort",
                proxies = args.Proxies,
            });
        }

        private void OnTracerouteEvent(object sender, TracerouteEventArgs args)
        {
            Log.LogInformation($"<-> OnTracerouteEvent({args})");

            _browser.CallVuejsFunction(new
            {
                type = "traceroute",
                hops = args.Hops,
            });
        }

        private void OnGameSessionCountersEvent(object sender, GameSessionCountersEventArgs args)
        {
            Log.LogInformation($"<-> OnGameSessionCountersEvent({args})");

            _browser.CallVuejsFunction(new
            {
                type = "gamesessioncounters",
                totals = args.Totals,
            });
        }

        private void OnTokenRenewedEvent(object sender, TokenRenewedEventArgs args)
        {
            Log.LogInformation($"<-> OnTokenRenewedEvent({args})");

            _browser.CallVuejsFunction(new
            {
                type = "config",
                token = args.NewToken,
            });
        }

        private void OnUpdateInstalledGameEvent(object sender, UpdateInstalledGameEventArgs args)
        {
            Log.LogInformation($"<-> OnUpdateInstalledGameEvent({args})");

            _browser.CallVuejsFunction(new
            {
                type = "updateinstalledgame",
                percentage = args.Percentage,
                game = args.Game,
                found = args.Found,
            });
        }

        private void OnInstalledGameProgressEvent(object sender, InstalledGameProgressEventArgs args)
        {
            Log.LogInformation($"<-> OnInstalledGameProgressEvent({args})");

            _browser.CallVuejsFunction(new
            {
                type = "installedgameprogress",
                percentage = args.Percentage,
                game = args.Game,
                found = args.Found,
            });
        }

        private void OnDSCPEvent(object sender, DSCPEventArgs args)
        {
            Log.LogInformation($"<-> OnDSCPEvent({args})");

            _browser.CallVuejsFunction(new
            {
                type = args.EvenType.ToString(),
                responseCode = args.ResponseCode,
                value = args.Value,
                response = args.ResponseCode,
                responseMsg = args.ResponseCode.ToString().ToUpper()
            });
        }

        private void OnAcknowledgeStartEvent(object sender, EventArgs e)
        {
            Log.LogInformation("<-> OnAcknowledgeStartEvent()");
            lock (_lock)
            {
                m_startAcknowledged = true;
            }
        }

        private void OnToggleUIModeEvent(object sender, ToggleUIModeEventArgs e)
        {
            Log.LogInformation($"<-> OnToggleUIModeEvent(mode: {e.Mode}, size: {e.Size})");
            ToggleUIMode(e.Mode, e.Size);
        }

        private void OnSetLanguageEvent(object sender, StringEventArgs e)
        {
            Log.LogInformation($"<-> OnSetLanguageEvent(lang: {e.StringValue})");

            this.Invoke(new Action(() =>
            {
                this.SetLanguage(e.StringValue);
            }));
        }

        private void OnSetTrayIconModeEvent(object sender, TrayIconModeArgs e)
        {
            Log.LogInformation($"<-> OnSetTrayIconModeEvent(mode: {e.Mode}, messsage: {e.Message ?? "[null]"})");
            ToggleTrayIconMode(e.Mode, e.Message);
        }

        private void OnUploadLogFileEvent(object sender, UploadLogFileArgs args)
        {
            Log.LogInformation($"<-> OnUploadLogFileEvent({args})");

            _browser.CallVuejsFunction(new
            {
                type = args.EvenType.ToString(),
                responseCode = args.ResponseCode,
                fileName = args.FileNameUploaded,
                response = args.ResponseCode,
                responseMsg = args.ResponseCode.ToString().ToUpper()
            });
        }

        private void OnControllerErrorDataReceived(object sender, DataReceivedEventArgs args)
        {
            if (!string.IsNullOrEmpty(args.Data))
            {
                Log.LogInformation("<-> OnControllerErrorDataReceived(" + args.Data + ")");
                if (_controllerProcess != null && _controllerProcess.HasExited)
                {
                    AppendCrashLog(args.Data);
                }
            }
        }

        private void OnControllerOutputDataReceived(object sender, DataReceivedEventArgs args)
        {
            Log.LogInformation("<-> OnControllerOutputDataReceived(" + args.Data + ")");
        }

        private void OnTrayIconMenuOpen(object sender, EventArgs e)
        {
            SingleInstance.ShowFirstInstance(null);
        }

        private void OnTrayIconMenuExit(object sender, EventArgs e)
        {
            if (isEnableUIControl && isGRPCLoaded)
            {
                // Cancel the Closing event from closing the form.
                if (uiCallToClose)
                {
                    Application.Exit();
                }
                else
                {
                    SingleInstance.ShowFirstInstance(null);

                    _browser.CallVuejsFunction(new { type = "exitFromTray", data = "User click exit from tray" });
                }
            }
            else
            {
                var title = StringHelper.FormatAppName(AppMessages.ExitDialogTitle, UIConfig);
                string message;

                if (!string.IsNullOrEmpty(((IPrivateGrpcClientService)ClientService).GetGameSessionID()))
                {
                    message = StringHelper.FormatAppName(AppMessages.ExitDialogConnected, UIConfig);
                }
                else
                {
                    message = StringHelper.FormatAppName(AppMessages.ExitDialogDisconnected, UIConfig);
                }

                if (RadMessageBox.Show(this, message, title, MessageBoxButtons.OKCancel, RadMessageIcon.Exclamation) == DialogResult.OK)
                {
                    Application.Exit();
                }
            }
        }

        private void OnTrayIconMenuLeave(object sender, EventArgs e)
        {
            this.trayIcon.ContextMenuStrip.Close();
        }

        private void OnTrayIconMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                ToggleTrayIconMenu(this.trayIcon.ContextMenuStrip.Visible);
            }
        }

        private void OnTrayNotification(object sender, TrayNotificationEventArgs args)
        {
            Log.LogInformation("<-> OnTrayNotification(" + args.Title + "," + args.Text + ")");
            try
            {
                switch (args.Type)
                {
                    case TrayNotificationType.Message:
                        _notificationUrl = string.Empty;
                        m_notificationArgs = args;
                        trayIcon.ShowBalloonTip(args.Timeout, args.Title, args.Text, args.Icon);
                        break;

                    case TrayNotificationType.Update:
                        _notificationUrl = args.Url;
                        m_notificationArgs = args;
                        trayIcon.ShowBalloonTip(args.Timeout, args.Title, args.Text, args.Icon);
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.LogWarning($"<-> ShowBalloonTip => Error [{ex.Message}]");
            }
        }

        private void OnTrayIconBalloonTipClicked(object sender, EventArgs e)
        {
            Log.LogInformation("--> OnTrayIconBalloonTipClicked()");
            Log.LogInformation("--- NotificationUrl [" + _notificationUrl + "]");

            if (string.IsNullOrEmpty(_notificationUrl) == false)
            {
                if (IsWebUrl(_notificationUrl))
                {
                    Process.Start(_notificationUrl);
                }
                else
                {
                    Log.LogWarning("--- NotificationUrl is not an http(s) url, ignoring");
                }
                _notificationUrl = null;
            }
            else
            {
                _browser.CallVuejsFunction(new
                {
                    type = "traynotificationclick",
                    title = m_notificationArgs.Title,
                    text = m_notificationArgs.Text,
                    icon = m_notificationArgs.Icon.ToString(),
                });
                ShowWindow();
            }

            Log.LogInformation("<-- OnTrayIconBalloonTipClicked()");
        }

        private void OnTrayIconDoubleClick(object sender, EventArgs e)
        {
            SingleInstance.ShowFirstInstance(null);
        }

        private void OnTrayIconMenuRestart(object sender, EventArgs e)
        {
            this._browser.CallVuejsFunction(new { type = "restartFromTray", data = "User click restart from tray" });
        }

        private void OnSupportEvent(object sender, EventArgs args)
        {
            Log.LogInformation("--> OnSupportEvent()");

            var message = new SupportRequest
            {
                DeviceID = GetDeviceID(),
                Files = GetLatestLogFiles()
            };

            var result = AsyncHelpers.RunSync(async () => await SupportService.ProcessSupportRequest(message));
            if (_browser?.IsBrowserInitialized ?? false)
            {
                var responseCode = result.StatusCode == HttpStatusCode.OK ? ResponseCode.Ok : ResponseCode.Error;
                _browser.CallVuejsFunction(new
                {
                    type = "logsent",
                    responseCode = responseCode,
                    response = responseCode.ToString().ToUpper()
                });
            }

            Log.LogInformation("<-- OnSupportEvent()");
        }

        private void OnRestartMegatronEvent(object sender, EventArgs e)
        {
            Log.LogInformation("--> OnRestartMegatronEvent()");

            Task.Run(() =>
            {
                uiCallToClose = true;

                Log.LogInformation("--- terminating gpnc");
                TerminateGPNC();

                Thread.Sleep(1000);

                Log.LogInformation("--- restarting");
                Application.Restart();

                Log.LogInformation("--- exit");
                Environment.Exit(0);
            });

            Log.LogInformation("<-- OnRestartMegatronEvent()");
        }

        private void OnExitMegatronEvent(object sender, EventArgs e)
        {
            Log.LogInformation("--> OnExitMegatronEvent()");

            this.Invoke(new Action(() =>
            {
                uiCallToClose = true;

                TerminateGPNC();

                Thread.Sleep(1000);

                Application.Exit();
            }));

            Log.LogInformation("<-- OnExitMegatronEvent()");
        }

        private void OnEnableUIControl(object sender, EventArgs e)
        {
            Log.LogInformation("--> OnEnableUIControl()");

            isEnableUIControl = true;

            Log.LogInformation("<-- OnEnableUIControl()");
        }

        private void OnMinimizeMegatronEvent(object sender, EventArgs e)
        {
            Log.LogInformation("--> OnMinimizeMegatronEvent()");

            this.Invoke(new Action(() =>
            {
                this.Visible = false;
            }));

            Log.LogInformation("<-- OnMinimizeMegatronEvent()");
        }

        private void OnExternalLinkEvent(object sender, ExternalLinkEventArgs args)
        {
            Log.LogInformation("<-> OnExternalLinkEvent(" + args.Url + ")");
            if (!IsWebUrl(args.Url))
            {
                Log.LogWarning("<-> OnExternalLinkEvent() - not an http(s) url, ignoring");
                return;
            }
            Process.Start(args.Url);
        }

        private static bool IsWebUrl(string url)
        {
            return Uri.TryCreate(url, UriKind.Absolute, out var uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        private static bool IsSameOrigin(string url, string origin)
        {
            return Uri.TryCreate(url, UriKind.Absolute, out var uri) && Uri.TryCreate(origin, UriKind.Absolute, out var originUri)
                && Uri.Compare(uri, originUri, UriComponents.SchemeAndServer, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) == 0;
        }

        private void OnFlushTokens(object sender, EventArgs args)
        {
            var manager = this._browser.GetCookieManager();
            manager.FlushStore(new FlushCookiesCallbackHandler(this));
        }

        private void OnFilePickerEvent(object sender, FilePickerEventArgs args)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => { OnFilePickerEvent(sender, args); }));
                return;
            }

            Log.LogInformation($"--> OnFilePickerEvent()");

            Thread.CurrentThread.SetApartmentState(ApartmentState.STA);
            openFileDialog.MultiSelect = false;
            openFileDialog.Filter = "Exe files (*.exe)|*.exe";

            if (!string.IsNullOrEmpty(args.DefaultPath))
            {
                Log.LogInformation("--- InitialDirectory [" + args.DefaultPath + "]");
                openFileDialog.InitialDirectory = args.DefaultPath;
            }

            var result = openFileDialog.ShowDialog();
            Log.LogInformation($"--- Result [{result}]");
            if (result == DialogResult.OK)
            {
                Log.LogInformation("--- Path [" + openFileDialog.FileName + "]");

                _browser.CallVuejsFunction(new
                {
                    type = "filepicker",
                    filePath = openFileDialog.FileName
                });
            }

            Log.LogInformation($"<-- OnFilePickerEvent()");
        }

        public void OnCookiesDeleted(int count)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => { OnCookiesDeleted(count); }));
                return;
            }

            Log.LogInformation($"<-> OnCookiesDeleted({count})");

            _browser.CallVuejsFunction(new
            {
                type = "logout_complete",
            });
        }

        public void OnCookieStoreFlushedEvent()
        {
            Log.LogInformation($"<-> OnCookieStoreFlushedEvent()");

            _browser.CallVuejsFunction(new
            {
                type = "cookiestoreflushed",
            });
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.trayMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.trayMenuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.trayMenuItemRestart = new System.Windows.Forms.ToolStripMenuItem();
            this.trayMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog = new Telerik.WinControls.UI.RadOpenFileDialog();
            this.trayMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // trayIcon
            // 
            this.trayIcon.Text = "notifyIcon1";
            this.trayIcon.Visible = true;
            this.trayIcon.BalloonTipClicked += new System.EventHandler(this.OnTrayIconBalloonTipClicked);
            this.trayIcon.DoubleClick += new System.EventHandler(this.OnTrayIconDoubleClick);
            this.trayIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnTrayIconMouseClick);
            // 
            // trayMenuStrip
            // 
            this.trayMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.trayMenuItemOpen,
            this.toolStripSeparator1,
            this.trayMenuItemRestart,
            this.trayMenuItemExit});
            this.trayMenuStrip.Name = "trayMenuStrip";
            this.trayMenuStrip.ShowImageMargin = false;
            this.trayMenuStrip.Size = new System.Drawing.Size(156, 98);
            this.trayMenuStrip.MouseLeave += new System.EventHandler(this.OnTrayIconMenuLeave);
            // 
            // trayMenuItemOpen
            // 
            this.trayMenuItemOpen.Name = "trayMenuItemOpen";
            this.trayMenuItemOpen.Size = new System.Drawing.Size(155, 22);
            this.trayMenuItemOpen.Text = "Open [AppName]";
            this.trayMenuItemOpen.Click += new System.EventHandler(this.OnTrayIconMenuOpen);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(152, 6);
            // 
            // trayMenuItemRestart
            // 
            this.trayMenuItemRestart.Name = "trayMenuItemRestart";
            this.trayMenuItemRestart.Size = new System.Drawing.Size(155, 22);
            this.trayMenuItemRestart.Text = "Restart";
            this.trayMenuItemRestart.Click += new System.EventHandler(this.OnTrayIconMenuRestart);
            // 
            // trayMenuItemExit
            // 
            this.trayMenuItemExit.Name = "trayMenuItemExit";
            this.trayMenuItemExit.Size = new System.Drawing.Size(155, 22);
            this.trayMenuItemExit.Text = "Exit";
            this.trayMenuItemExit.Click += new System.EventHandler(this.OnTrayIconMenuExit);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 270);
            this.Name = "MainForm";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "";
            this.trayMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

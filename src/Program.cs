namespace MegaTron
{
    using MegaTron.configuration;
    using MegaTron.Helpers;
    using MegaTron.logging;
    using MegaTron.Service.Crash;
    using MegaTron.Service.ExternalLink;
    using MegaTron.Service.MegaTronConfig;
    using MegaTron.Service.Support;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Logging;
    using Serilog;
    using System;
    using System.IO;
    using System.Windows.Forms;
    using Wtf.Lib.GrpcService.Client;

    /// <summary>
    /// Starts MegaTron: one instance, its services, the splash screen and the main window.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The cultures that AppMessages is localized to.
        /// </summary>
        public static readonly string[] LOCALIZED_CULTURES = { "en_US", "de_DE" };

        /// <summary>
        /// The services of the running program.
        /// </summary>
        public static IServiceProvider ServiceProvider { get; private set; }

        /// <summary>
        /// The splash screen, shown while the main window is built.
        /// </summary>
        public static Form SplashScreen { get; private set; }

        [STAThread]
        private static void Main(string[] args)
        {
            var customUrl = args.Length > 0 && ValidateHelper.IsUri(args[0]) ? args[0] : null;
            if (!SingleInstance.Start())
            {
                SingleInstance.ShowFirstInstance(customUrl);
                return;
            }

            InterceptKeys.StartHook();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            BuildServiceProvider(new ConfigurationBuilder()
                .AddJsonStream(new MemoryStream(Properties.Resources.appsettings))
                .AddJsonStream(new MemoryStream(Properties.Resources.ui))
                .Build());

            var splashImage = Properties.Resources.SplashScreen;
            SplashScreen = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                StartPosition = FormStartPosition.CenterScreen,
                ShowInTaskbar = false,
                BackgroundImage = splashImage,
                ClientSize = splashImage.Size
            };
            SplashScreen.Show();
            Application.DoEvents();

            var mainForm = ServiceProvider.GetRequiredService<MainForm>();
            mainForm.LoadCustomUrl(customUrl);
            SplashScreen.Close();

            Application.Run(mainForm);
        }

        /// <summary>
        /// Sets up logging and registers the program's services from the configuration.
        /// </summary>
        internal static IServiceProvider BuildServiceProvider(IConfiguration configuration)
        {
            var logFolder = Path.GetTempPath() + "\\" + configuration.Get<UIConfiguration>().MainForm.LogFolderName + "\\log";
            var logger = new LoggerConfiguration()
                .MinimumLevel.Debug()
                .Enrich.With(new ThreadIDEnricher())
                .WriteTo.File(Path.Combine(logFolder, "megatron_.log"), rollingInterval: RollingInterval.Day, rollOnFileSizeLimit: true,
                    outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff} [{ThreadID}] [{Level:u3}] {SourceContext} {Message:lj}{NewLine}{Exception}")
                .CreateLogger();

            var services = new ServiceCollection();
            services.AddLogging(builder => builder.SetMinimumLevel(LogLevel.Debug).AddSerilog(logger, true));
            services.Configure<MegaTronConfiguration>(configuration.GetSection(nameof(MegaTronConfiguration)));
            services.Configure<UIConfiguration>(configuration);
            services.Configure<CrashServiceConfiguration>(configuration.GetSection(nameof(CrashServiceConfiguration)));
            services.Configure<SupportServiceConfiguration>(configuration.GetSection(nameof(SupportServiceConfiguration)));
            services.Configure<GrpcClientOptions>(configuration.GetSection(nameof(GrpcClientOptions)));
            services.AddSingleton<IGrpcClientService, GrpcClientService>();
            services.AddSingleton<ICrashService, CrashService>();
            services.AddSingleton<ISupportService, SupportService>();
            services.AddSingleton<IExternalLinkService, ExternalLinkService>();
            services.AddSingleton<IMegaTronConfigService, MegaTronConfigService>();
            services.AddSingleton<MainForm>();

            return ServiceProvider = services.BuildServiceProvider();
        }
    }
}

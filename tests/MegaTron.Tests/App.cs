namespace MegaTron.Tests
{
    using CefSharp.WinForms;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.DependencyInjection;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// MegaTron as Program joins it, with a test configuration pointing at this machine: a web server of the test's own,
    /// gpnc on a free loopback port with a script the test writes, and the page's calls read from standard output.
    /// </summary>
    internal sealed class App : IDisposable
    {
        private static readonly StringWriter Output = new StringWriter();
        private static readonly TextWriter SyncOutput = TextWriter.Synchronized(Output);
        private readonly Thread _ui;
        private readonly int _outputStart;

        public readonly WebServer Web;
        public readonly string LogFolder;
        public MainForm Form;
        public ChromiumWebBrowser Browser;

        public App(string script = "{}", bool online = true, Dictionary<string, string> settings = null)
        {
            Web = new WebServer(online);
            int port = FreePort();
            LogFolder = Path.GetTempPath() + "\\MegaTronTest" + port + "\\log";
            var scriptFile = Path.GetTempFileName();
            File.WriteAllText(scriptFile, script);
            Environment.SetEnvironmentVariable("GPNC_SCRIPT", scriptFile);

            var values = new Dictionary<string, string>
            {
                ["MegaTronConfiguration:WebUrl"] = Web.Url,
                ["MegaTronConfiguration:ConnectionCheckUrl"] = Web.Url,
                ["MegaTronConfiguration:ControllerExe"] = Path.Combine(Path.GetDirectoryName(typeof(App).Assembly.Location), "gpnc.exe"),
                ["MegaTronConfiguration:ControllerArgs"] = $"--port={port} -l=2",
                ["GrpcClientOptions:Port"] = port.ToString(),
                ["SupportServiceConfiguration:LogFileCan"] = Web.Url + "support",
                ["SupportServiceConfiguration:Username"] = "support",
                ["CrashServiceConfiguration:CrashCan"] = Web.Url + "crash",
                ["MainForm:LogFolderName"] = "MegaTronTest" + port,
            };
            foreach (var pair in settings ?? new Dictionary<string, string>())
            {
                values[pair.Key] = pair.Value;
            }

            var configuration = new ConfigurationBuilder()
                .AddJsonStream(new MemoryStream(Properties.Resources.appsettings))
                .AddJsonStream(new MemoryStream(Properties.Resources.ui))
                .AddInMemoryCollection(values)
                .Build();

            Console.SetOut(SyncOutput);
            lock (SyncOutput)
            {
                _outputStart = Output.GetStringBuilder().Length;
            }
            var ready = new ManualResetEventSlim();
            Exception error = null;
            _ui = new Thread(() =>
            {
                try
                {
                    Program.BuildServiceProvider(configuration);
                    var splash = new Form();
                    splash.Show();
                    typeof(Program).GetProperty(nameof(Program.SplashScreen)).SetValue(null, splash);
                    Form = Program.ServiceProvider.GetRequiredService<MainForm>();
                    Browser = Form.Controls.OfType<ChromiumWebBrowser>().Single();
                    Form.Show();
                    splash.Close();
                }
                catch (Exception e)
                {
                    error = e;
                }
                ready.Set();
                if (error == null)
                {
                    Application.Run(Form);
                }
            });
            _ui.SetApartmentState(ApartmentState.STA);
            _ui.Start();
            ready.Wait();
            if (error != null)
            {
                throw error;
            }
        }

        /// <summary>The page's calls since this start, one JSON argument each.</summary>
        public IEnumerable<string> PageCalls
        {
            get
            {
                lock (SyncOutput)
                {
                    return Output.ToString().Substring(_outputStart).Split('\n')
                        .Where(l => l.StartsWith("script: callingVuejsFunction(")).ToList();
                }
            }
        }

        /// <summary>Waits until the page was called with a JSON argument holding every fragment.</summary>
        public string WaitForPageCall(params string[] fragments)
        {
            string call = null;
            Assert(() => (call = PageCalls.FirstOrDefault(c => fragments.All(c.Contains))) != null, string.Join(" ", fragments));
            return call;
        }

        /// <summary>Waits until the page was called with the given type.</summary>
        public string WaitForType(string type) => WaitForPageCall($"\"type\":\"{type}\"");

        /// <summary>Waits until the condition holds, else fails.</summary>
        public static void Assert(Func<bool> condition, string what, int timeoutMs = 20000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                {
                    throw new TimeoutException("waited in vain for " + what);
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>Waits until the browser's current page contains the text (an address, or the html of a page).</summary>
        public void WaitForPage(string text) => Assert(() => PageText.Contains(text), "page " + text);

        /// <summary>The browser's address, decoded when it is an html document.</summary>
        public string PageText => Decode(Browser.Address ?? string.Empty);

        /// <summary>An address, or the html of a document loaded as a data: address.</summary>
        public static string Decode(string address)
        {
            const string data = "data:text/html;base64,";
            return address.StartsWith(data) ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(address.Substring(data.Length))) : address;
        }

        /// <summary>What the program has logged so far.</summary>
        public string Log()
        {
            using (var reader = new StreamReader(File.Open(Directory.GetFiles(LogFolder, "megatron_*.log").Single(), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>A private field of the main window.</summary>
        public T Field<T>(string name) => (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);

        /// <summary>Calls a private method of the main window on its UI thread.</summary>
        public object Call(string name, params object[] args) => Form.Invoke(new Func<object>(() =>
        {
            try
            {
                return typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }));

        /// <summary>Runs an action on the UI thread.</summary>
        public void OnUi(Action action) => Form.Invoke(action);

        /// <summary>Delivers a window message to the main window's WndProc.</summary>
        public void Send(int msg, IntPtr lParam)
        {
            var message = Message.Create(Form.Handle, msg, IntPtr.Zero, lParam);
            Call("WndProc", message);
        }

        public void Dispose()
        {
            if (Form != null && !Form.IsDisposed)
            {
                // Mono's Application.Exit raises no FormClosed, where MainForm stops gpnc.
                Form.BeginInvoke(new Action(() =>
                {
                    Call("TerminateGPNC");
                    Application.Exit();
                }));
            }
            _ui.Join(20000);
            Web.Dispose();
            try
            {
                Directory.Delete(LogFolder, true);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>A loopback port that nobody listens on.</summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}

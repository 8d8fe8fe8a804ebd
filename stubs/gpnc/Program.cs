// Stand-in for gpnc, the maker's network controller (not served). It listens on the loopback port of --port=N
// (-l=N is the log level; other arguments are ignored) and answers the MegaTron client (stubs/Wtf.Lib) from the
// JSON-lines script named by GPNC_SCRIPT: line 1 is the answer to start (settings and identity), the other lines
// are events {"event":"Name",...} sent in order after the first notifications request. A stop request ends gpnc (0).
// {"event":"Crash","lines":[...]} ends gpnc with code 1; its lines reach gpnc's standard error a second later, written
// by a `gpnc --crash=N` left behind on the same standard error, as MainForm keeps only the error lines of a
// controller that has exited.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace Gpnc
{
    /// <summary>The stand-in controller.</summary>
    public static class Program
    {
        private const int CRASH_WRITE_DELAY_MS = 1000;

        private static string[] _script;
        private static bool _eventsSent;

        /// <summary>Serves one client after the other until stop or Crash; returns the exit code.</summary>
        public static int Main(string[] args)
        {
            var port = int.Parse(Argument(args, "--port=") ?? "50051");
            var path = Environment.GetEnvironmentVariable("GPNC_SCRIPT");
            _script = string.IsNullOrEmpty(path) ? new string[0] : File.ReadAllLines(path).Where(l => l.Trim().Length > 0).ToArray();
            var crash = Argument(args, "--crash=");
            if (crash != null)
            {
                WriteCrash(int.Parse(crash));
                return 0;
            }
            var listener = new TcpListener(IPAddress.Loopback, port);
            try
            {
                listener.Start();
            }
            catch (SocketException ex)
            {
                Say($"port {port} not available [{ex.Message}]");
                return 1;
            }
            Say($"listening on port {port}, log level {Argument(args, "-l=")}, script [{path}] with {_script.Length} lines");
            while (true)
            {
                using (var client = listener.AcceptTcpClient())
                {
                    Say("client connected");
                    var exitCode = Serve(client.GetStream());
                    if (exitCode != null)
                    {
                        return exitCode.Value;
                    }
                    Say("client disconnected");
                }
            }
        }

        /// <summary>Answers one client; returns the exit code, or null when the client went away.</summary>
        private static int? Serve(Stream stream)
        {
            var reader = new StreamReader(stream, new UTF8Encoding(false));
            var writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string request;
                    using (var doc = JsonDocument.Parse(line))
                    {
                        request = doc.RootElement.GetProperty("request").GetString();
                    }
                    Say($"request [{request}]");
                    switch (request)
                    {
                        case "start":
                            writer.WriteLine(_script.FirstOrDefault() ?? "{}");
                            Say("answered start");
                            break;

                        case "notifications":
                            if (!_eventsSent)
                            {
                                _eventsSent = true;
                                if (SendEvents(writer))
                                {
                                    return 1;
                                }
                            }
                            break;

                        case "stop":
                            Say("stopped");
                            return 0;
                    }
                }
            }
            catch (IOException ex)
            {
                Say($"connection error [{ex.Message}]");
            }
            return null;
        }

        /// <summary>Sends the script's events; returns true at a Crash.</summary>
        private static bool SendEvents(StreamWriter writer)
        {
            for (var i = 1; i < _script.Length; i++)
            {
                var line = _script[i];
                using (var doc = JsonDocument.Parse(line))
                {
                    var name = doc.RootElement.GetProperty("event").GetString();
                    if (name == "Crash")
                    {
                        Process.Start(new ProcessStartInfo(Assembly.GetEntryAssembly().Location, $"--crash={i}") { UseShellExecute = false });
                        Say("crashed");
                        return true;
                    }
                    writer.WriteLine(line.Trim());
                    Say($"sent event [{name}]");
                }
            }
            return false;
        }

        private static void WriteCrash(int line)
        {
            Thread.Sleep(CRASH_WRITE_DELAY_MS);
            using (var doc = JsonDocument.Parse(_script[line]))
            {
                foreach (var text in doc.RootElement.GetProperty("lines").EnumerateArray())
                {
                    Console.Error.WriteLine(text.GetString());
                }
            }
        }

        private static string Argument(string[] args, string prefix)
        {
            return args.FirstOrDefault(a => a.StartsWith(prefix))?.Substring(prefix.Length);
        }

        private static void Say(string text)
        {
            Console.Out.WriteLine("gpnc: " + text);
            Console.Out.Flush();
        }
    }
}

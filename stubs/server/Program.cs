// Stand-in for the maker's web servers, which can't be had here: the web UI (WebUrl) and connection check answer
// GET with a placeholder page; the support-log (LogFileCan) and crash-log (CrashCan) collectors store POST bodies.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Server
{
    /// <summary>Serves the placeholder page and stores uploads: server [prefix] [upload-folder].</summary>
    public static class Program
    {
        /// <summary>Listens on the prefix (default http://localhost:80/) until killed; uploads go to the folder (default uploads).</summary>
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://localhost:80/";
            string folder = Directory.CreateDirectory(args.Length > 1 ? args[1] : "uploads").FullName;
            byte[] page = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "index.html"));
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.Out.WriteLine($"listening on {prefix}, uploads to {folder}");
            Console.Out.Flush();
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Handle(context, page, folder);
                }
                catch (Exception e)
                {
                    Console.Out.WriteLine($"error {e.Message}");
                    Console.Out.Flush();
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private static void Handle(HttpListenerContext context, byte[] page, string folder)
        {
            HttpListenerRequest request = context.Request;
            var body = new MemoryStream();
            request.InputStream.CopyTo(body);
            string path = request.Url.AbsolutePath;
            Console.Out.WriteLine($"{request.HttpMethod} {path} {body.Length}");
            Console.Out.Flush();
            if (request.HttpMethod == "POST")
            {
                string where = path.Trim('/').Replace('/', '_');
                string name = $"{DateTime.Now:yyyyMMdd-HHmmss-fff}_{(where.Length > 0 ? where : "root")}.bin";
                File.WriteAllBytes(Path.Combine(folder, string.Join("_", name.Split(Path.GetInvalidFileNameChars()))), body.ToArray());
                page = Encoding.UTF8.GetBytes("OK");
            }
            else
            {
                context.Response.ContentType = "text/html; charset=utf-8";
            }
            context.Response.StatusCode = 200;
            context.Response.ContentLength64 = page.Length;
            context.Response.OutputStream.Write(page, 0, page.Length);
        }
    }
}

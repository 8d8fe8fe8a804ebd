namespace MegaTron.Tests
{
    using System;
    using System.Collections.Concurrent;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// The test's own web server on a free loopback port: GET answers a page, POST is recorded and answered 200.
    /// </summary>
    internal sealed class WebServer : IDisposable
    {
        private HttpListener _listener;

        public WebServer(bool online)
        {
            Url = $"http://localhost:{App.FreePort()}/";
            if (online)
            {
                Start();
            }
        }

        /// <summary>The server's address.</summary>
        public string Url { get; }

        /// <summary>The POST requests received: path, Authorization header and body.</summary>
        public BlockingCollection<(string Path, string Authorization, byte[] Body)> Posts { get; } = new BlockingCollection<(string, string, byte[])>();

        /// <summary>Starts answering.</summary>
        public void Start()
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add(Url);
            _listener.Start();
            var listener = _listener;
            new Thread(() => Serve(listener)) { IsBackground = true }.Start();
        }

        /// <summary>Stops answering: the port refuses connections.</summary>
        public void Stop()
        {
            _listener?.Close();
            _listener = null;
        }

        /// <summary>Waits for the next POST.</summary>
        public (string Path, string Authorization, byte[] Body) NextPost()
        {
            if (!Posts.TryTake(out var post, 20000))
            {
                throw new TimeoutException("no POST arrived");
            }
            return post;
        }

        public void Dispose() => Stop();

        private void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                var body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                if (context.Request.HttpMethod == "POST")
                {
                    Posts.Add((context.Request.Url.AbsolutePath, context.Request.Headers["Authorization"], body.ToArray()));
                }
                var page = Encoding.UTF8.GetBytes("<html><head><title>Web UI</title></head></html>");
                context.Response.OutputStream.Write(page, 0, page.Length);
                context.Response.Close();
            }
        }
    }
}

/*
 * Finds a free loopback port, then serves it from one background thread until Dispose. Each
 * request is logged before its path is looked up, so requests that get a 404 are logged too. Keys
 * in Files and Chunked are absolute paths with a leading slash, such as "/version.txt", and tests
 * fill them before sending requests.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace smartUpdate.Tests
{
    /// <summary>
    /// Serves the files a test writes on 127.0.0.1 (HEAD with Content-Length only, none for the
    /// paths in Chunked), 404 for the rest, and keeps each request as "METHOD /path".
    /// </summary>
    class TestServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        public readonly HashSet<string> Chunked = new HashSet<string>();
        public readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();
        public readonly string Root;

        public TestServer()
        {
            // Port 0 lets the system choose a free port; stopping the TcpListener right away frees
            // that port for the HttpListener.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Root = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            listener.Prefixes.Add(Root);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public Uri this[string path]
        {
            get { return new Uri(Root + path); }
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // Closing the listener in Dispose makes GetContext throw, which ends the serving
                // thread.
                try { context = listener.GetContext(); }
                catch { return; }
                string method = context.Request.HttpMethod, path = context.Request.Url.AbsolutePath;
                Requests.Enqueue(method + " " + path);
                byte[] body;
                Files.TryGetValue(path, out body);
                if (body == null)
                    context.Response.StatusCode = 404;
                else
                {
                    // A chunked response carries no Content-Length, so clients must read the body
                    // until it ends.
                    if (Chunked.Contains(path))
                        context.Response.SendChunked = true;
                    else
                        context.Response.ContentLength64 = body.Length;
                    // A HEAD request gets only the status and headers; the length header is still
                    // sent unless the path is chunked.
                    if (method != "HEAD")
                        context.Response.OutputStream.Write(body, 0, body.Length);
                }
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}

// Stand-in for the game's web API (no such server here): a loopback HTTP server on 127.0.0.1 that answers each path
// with the JSON it was given (Answer), 404 with "{}" on any other path, and records every request (TakeSent).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace WebApi
{
    public static class WebApiServer
    {
        private static readonly object sync = new object();
        private static readonly Dictionary<string, string> answers = new Dictionary<string, string>();
        private static readonly List<string> sent = new List<string>();
        private static HttpListener listener;

        public static string BaseUrl { get; private set; }

        // Starts listening on a free loopback port (once) and returns the base URL, e.g. "http://127.0.0.1:50123/".
        public static string Start()
        {
            lock (sync)
            {
                if (listener != null) return BaseUrl;
                for (int attempt = 0; ; attempt++)
                {
                    string url = "http://127.0.0.1:" + FreePort() + "/";
                    HttpListener l = new HttpListener();
                    l.Prefixes.Add(url);
                    try
                    {
                        l.Start();
                    }
                    catch (HttpListenerException)
                    {
                        l.Close();
                        if (attempt < 5) continue;
                        throw;
                    }
                    listener = l;
                    BaseUrl = url;
                    break;
                }
                Thread thread = new Thread(Serve);
                thread.IsBackground = true;
                thread.Name = "WebApiServer";
                thread.Start(listener);
                return BaseUrl;
            }
        }

        // From now on, requests to this path (query string ignored, leading '/' optional) are answered with this JSON.
        public static void Answer(string path, string json)
        {
            lock (sync)
            {
                answers[Normalize(path)] = json;
            }
        }

        // Returns and forgets the requests recorded so far, one line each: "METHOD /path?query body",
        // the body being the form (or other text) sent, URL-decoded; e.g. "POST /api/login username=bob&password=x".
        public static List<string> TakeSent()
        {
            lock (sync)
            {
                List<string> result = new List<string>(sent);
                sent.Clear();
                return result;
            }
        }

        // Forgets the answers and the recorded requests (the server keeps running).
        public static void Reset()
        {
            lock (sync)
            {
                answers.Clear();
                sent.Clear();
            }
        }

        public static void Stop()
        {
            lock (sync)
            {
                if (listener == null) return;
                listener.Close();
                listener = null;
                BaseUrl = null;
            }
        }

        private static void Serve(object state)
        {
            HttpListener l = (HttpListener)state;
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = l.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8))
            {
                body = WebUtility.UrlDecode(reader.ReadToEnd());
            }
            string json;
            lock (sync)
            {
                sent.Add(request.HttpMethod + " " + WebUtility.UrlDecode(request.Url.PathAndQuery) + (body.Length > 0 ? " " + body : ""));
                answers.TryGetValue(Normalize(request.Url.AbsolutePath), out json);
            }
            HttpListenerResponse response = context.Response;
            response.StatusCode = json == null ? 404 : 200;
            response.ContentType = "application/json; charset=utf-8";
            byte[] bytes = Encoding.UTF8.GetBytes(json ?? "{}");
            response.ContentLength64 = bytes.Length;
            try
            {
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.Close();
            }
            catch (Exception)
            {
                // the client went away
            }
        }

        private static string Normalize(string path)
        {
            int q = path.IndexOf('?');
            if (q >= 0) path = path.Substring(0, q);
            return "/" + Uri.UnescapeDataString(path).TrimStart('/');
        }

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}

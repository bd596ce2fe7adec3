// Stand-in for UnityEngine's WWW (engine not available here): real HTTP through HttpClient (GET, or POST of a
// form / raw bytes) and file:// reads. The download runs in the background; it shows as done only at a frame's
// start, and each frame first waits for every download started before it, so runs stay deterministic.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        /// <summary>
        /// Requests give up after 20 seconds, whereas Unity's WWW sets no timeout of its own.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        static readonly List<WWW> pending = new List<WWW>();

        readonly Task<Result> download;
        Result result;
        Texture2D textureCache;

        sealed class Result
        {
            public byte[] bytes = new byte[0];
            public string error;
            public Dictionary<string, string> headers = new Dictionary<string, string>();
        }

        public WWW(string url) : this(url, null, null, null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers, form)
        {
        }

        public WWW(string url, byte[] postData) : this(url, postData, null, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, null)
        {
        }

        WWW(string url, byte[] postData, Dictionary<string, string> headers, WWWForm form)
        {
            this.url = url;
            download = Fetch(url, postData, headers);
            pending.Add(this);
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return result != null; }
        }

        /// <summary>
        /// Only 0 or 1, unlike Unity, which reports the fraction downloaded so far.
        /// </summary>
        public float progress
        {
            get { return isDone ? 1f : 0f; }
        }

        public string error
        {
            get { return result?.error; }
        }

        public byte[] bytes
        {
            get { return result != null ? result.bytes : new byte[0]; }
        }

        public string text
        {
            get
            {
                if (result == null)
                    return "";
                byte[] b = result.bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        public Dictionary<string, string> responseHeaders
        {
            get { return result != null ? result.headers : new Dictionary<string, string>(); }
        }

        // The downloaded image as a texture (a small blank one when the bytes are not an image, as Unity does).
        public Texture2D texture
        {
            get
            {
                if (textureCache == null)
                {
                    textureCache = new Texture2D(2, 2);
                    textureCache.LoadImage(bytes);
                    textureCache.name = url;
                }
                return textureCache;
            }
        }

        /// <summary>
        /// Only drops the request from the wait at each frame's start; the download keeps running,
        /// whereas Unity aborts it.
        /// </summary>
        public void Dispose()
        {
            pending.Remove(this);
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        static async Task<Result> Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var r = new Result();
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = Uri.UnescapeDataString(url.Substring("file://".Length));
                    r.bytes = await File.ReadAllBytesAsync(path).ConfigureAwait(false);
                    return r;
                }
                var request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
                string contentType = null;
                if (headers != null)
                {
                    foreach (var h in headers)
                    {
                        if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                            contentType = h.Value;
                        else
                            request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
                }
                using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
                {
                    r.bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    foreach (var h in response.Headers.Concat(response.Content.Headers))
                        r.headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    r.headers["STATUS"] = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    if (!response.IsSuccessStatusCode)
                        r.error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                r.bytes = new byte[0];
                r.error = e.InnerException != null ? e.InnerException.Message : e.Message;
                if (string.IsNullOrEmpty(r.error))
                    r.error = "Network error";
            }
            return r;
        }

        // Called at each frame's start: waits (real time, bounded) for the downloads started so far, then
        // shows the finished ones as done.
        internal static void WaitForPending(float timeoutSeconds)
        {
            if (pending.Count == 0)
                return;
            WWW[] all = pending.ToArray();
            Task.WaitAll(all.Select(w => (Task)w.download).ToArray(), TimeSpan.FromSeconds(timeoutSeconds));
            foreach (WWW w in all)
            {
                if (w.download.IsCompleted)
                {
                    w.result = w.download.Result;
                    pending.Remove(w);
                }
            }
        }

        internal static void ForgetPending()
        {
            pending.Clear();
        }
    }
}

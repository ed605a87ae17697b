// Part of the UnityEngine stand-in: WWW and WWWForm. http(s) requests run on a background task
// through HttpClient (GET, or POST of a WWWForm); file:// URLs are read from the file system at
// once; other schemes (jar:file:// inside an Android package) fail with an error. isDone turns
// true when the answer is complete, so `yield return www` waits for it. A response status outside
// 2xx gives error "<code> <reason>" (a timeout gives "408 Request Timeout").
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        readonly List<Tuple<string, byte[], string, string>> files = new List<Tuple<string, byte[], string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

        /// <summary>Binary data makes the form multipart/form-data; a null file name becomes "file.dat".</summary>
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            files.Add(Tuple.Create(fieldName, contents ?? new byte[0], fileName ?? "file.dat", mimeType ?? "application/octet-stream"));
        }

        internal HttpContent ToContent()
        {
            if (files.Count == 0) return new FormUrlEncodedContent(fields);
            var multipart = new MultipartFormDataContent();
            foreach (var f in fields) multipart.Add(new StringContent(f.Value, Encoding.UTF8), f.Key);
            foreach (var f in files)
            {
                var part = new ByteArrayContent(f.Item2);
                part.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.Item4);
                multipart.Add(part, f.Item1, f.Item3);
            }
            return multipart;
        }
    }

    public sealed class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
        static int pending;

        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        byte[] result;
        string failure;
        long received, expected;
        AssetBundle bundle;
        bool bundleTried;

        public WWW(string url) : this(url, (WWWForm)null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            if (url != null && (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
            {
                Interlocked.Increment(ref pending);
                Task.Run(() => Fetch(url, form));
            }
            else if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) ReadFile(url);
            else Finish(null, url != null && url.StartsWith("jar:", StringComparison.OrdinalIgnoreCase)
                ? "Couldn't open file " + url + " (jar: archives are not supported)" : "Malformed URL: " + url);
        }

        /// <summary>The stand-in has no download cache: this is a plain download.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        /// <summary>Not Unity API: the number of http(s) requests still running, for the host.</summary>
        public static int pendingRequests { get { return Volatile.Read(ref pending); } }

        public string url { get; private set; }
        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1f : expected > 0 ? Math.Min(0.99f, (float)received / expected) : 0f; } }
        public string error { get { return done ? failure : null; } }
        public byte[] bytes { get { return done && result != null ? result : new byte[0]; } }

        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        /// <summary>The downloaded bytes read as a stand-in bundle (see AssetBundle); null when they
        /// are not one. The same bundle is handed back on every read, until it is unloaded: then
        /// the next read makes it again from the bytes.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (!done || failure != null) return null;
                if (!bundleTried || ((object)bundle != null && bundle == null))
                {
                    bundleTried = true;
                    bundle = AssetBundle.FromBytes(bytes, url);
                }
                return bundle;
            }
        }

        public void Dispose() { cancel.Cancel(); }

        void Finish(byte[] data, string err)
        {
            result = data;
            failure = err;
            done = true;
        }

        void ReadFile(string fileUrl)
        {
            string path = Uri.UnescapeDataString(fileUrl.Substring("file://".Length));
            if (path.Length >= 3 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
            try { Finish(File.ReadAllBytes(path), null); }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) { Finish(null, "Couldn't open file " + path); }
        }

        async Task Fetch(string requestUrl, WWWForm form)
        {
            try
            {
                using (var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, requestUrl))
                {
                    if (form != null) request.Content = form.ToContent();
                    using (HttpResponseMessage response = await http.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancel.Token))
                    {
                        expected = response.Content.Headers.ContentLength ?? 0;
                        var buffer = new MemoryStream();
                        using (Stream body = await response.Content.ReadAsStreamAsync(cancel.Token))
                        {
                            byte[] chunk = new byte[16384];
                            int n;
                            while ((n = await body.ReadAsync(chunk, 0, chunk.Length, cancel.Token)) > 0)
                            {
                                buffer.Write(chunk, 0, n);
                                received += n;
                            }
                        }
                        int code = (int)response.StatusCode;
                        Finish(buffer.ToArray(), code >= 200 && code < 300 ? null : code + " " + response.ReasonPhrase);
                    }
                }
            }
            catch (OperationCanceledException) when (!cancel.IsCancellationRequested) { Finish(null, "408 Request Timeout"); }
            catch (OperationCanceledException) { Finish(null, "Request aborted"); }
            catch (Exception e) { Finish(null, e.GetBaseException().Message); }
            finally { Interlocked.Decrement(ref pending); }
        }
    }
}

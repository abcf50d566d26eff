// Stand-in for the game engine's WWW: a download from a URL that a coroutine waits on. Local files
// (a path or file://) are read at once; http(s) is fetched in the background. A downloaded archive
// is a blank one (see AssetBundle), since no art ships.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient client = new HttpClient();

        private readonly Task<byte[]> download;
        private AssetBundle bundle;

        public WWW(string url)
        {
            this.url = url;
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == "http" || uri.Scheme == "https"))
                download = get(uri);
            else
                download = readFile(uri != null && uri.IsFile ? uri.LocalPath : url);
        }

        private static Task<byte[]> readFile(string path)
        {
            try
            {
                return Task.FromResult(File.ReadAllBytes(path));
            }
            catch (Exception e)
            {
                return Task.FromException<byte[]>(e);
            }
        }

        public string url { get; private set; }

        public bool isDone { get { return download.IsCompleted; } }

        public override bool keepWaiting { get { return !isDone; } }

        public float progress { get { return isDone ? 1f : 0f; } }

        /// <summary>Null while downloading and after a download that worked.</summary>
        public string error
        {
            get
            {
                if (!download.IsCompleted || download.IsCompletedSuccessfully)
                    return download.IsCompleted ? statusError : null;
                Exception e = download.Exception != null ? download.Exception.GetBaseException() : null;
                return e != null ? e.Message : "Download cancelled";
            }
        }

        public byte[] bytes { get { return download.IsCompletedSuccessfully ? download.Result : new byte[0]; } }

        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && download.IsCompletedSuccessfully)
                    bundle = new AssetBundle { name = url };
                return bundle;
            }
        }

        public void Dispose()
        {
        }

        /// <summary>Posts postData to url; an answer other than 2xx sets error, and text keeps its body.</summary>
        public WWW(string url, byte[] postData) : this(url, postData, new System.Collections.Generic.Dictionary<string, string>())
        {
        }

        /// <summary>Posts the form's fields, url-encoded.</summary>
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers)
        {
        }

        public WWW(string url, byte[] postData, System.Collections.Generic.Dictionary<string, string> headers)
        {
            this.url = url;
            download = post(postData, headers);
        }

        private string statusError;

        /// <summary>The answer's headers, with its status line under STATUS; empty until it came.</summary>
        public System.Collections.Generic.Dictionary<string, string> responseHeaders { get; private set; } =
            new System.Collections.Generic.Dictionary<string, string>();

        private async Task<byte[]> post(byte[] postData, System.Collections.Generic.Dictionary<string, string> headers)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, url);
            request.Content = new ByteArrayContent(postData ?? new byte[0]);
            foreach (var header in headers)
            {
                if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                    request.Content.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse(header.Value);
                else
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            using (HttpResponseMessage response = await client.SendAsync(request))
            {
                var received = new System.Collections.Generic.Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (var header in response.Headers) received[header.Key] = string.Join(", ", header.Value);
                foreach (var header in response.Content.Headers) received[header.Key] = string.Join(", ", header.Value);
                received["STATUS"] = string.Format("HTTP/{0} {1} {2}", response.Version, (int)response.StatusCode, response.ReasonPhrase);
                byte[] body = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode)
                    statusError = string.Format("{0} {1}", (int)response.StatusCode, response.ReasonPhrase);
                responseHeaders = received;
                return body;
            }
        }
    
        public static string EscapeURL(string s)
        {
            return System.Uri.EscapeDataString(s);
        }

        public int bytesDownloaded { get { return bytes.Length; } }

        /// <summary>Fetches url; the answer's headers are kept as a post's are, and an answer other than 2xx fails the download.</summary>
        private async Task<byte[]> get(Uri uri)
        {
            using (HttpResponseMessage response = await client.GetAsync(uri))
            {
                var received = new System.Collections.Generic.Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (var header in response.Headers) received[header.Key] = string.Join(", ", header.Value);
                foreach (var header in response.Content.Headers) received[header.Key] = string.Join(", ", header.Value);
                received["STATUS"] = string.Format("HTTP/{0} {1} {2}", response.Version, (int)response.StatusCode, response.ReasonPhrase);
                responseHeaders = received;
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsByteArrayAsync();
            }
        }
    }
}

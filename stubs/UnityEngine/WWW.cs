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
                download = client.GetByteArrayAsync(uri);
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
                    return null;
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

        public int bytesDownloaded { get { return bytes.Length; } }

        /// <summary>"STATUS" holds the status line when the server answered with an HTTP error.</summary>
        public System.Collections.Generic.Dictionary<string, string> responseHeaders
        {
            get
            {
                var headers = new System.Collections.Generic.Dictionary<string, string>();
                var failure = download.IsFaulted ? download.Exception.GetBaseException() as HttpRequestException : null;
                if (failure != null && failure.StatusCode != null)
                    headers["STATUS"] = "HTTP/1.1 " + (int)failure.StatusCode + " " + failure.StatusCode;
                return headers;
            }
        }
    }
}

using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using solnerex.core.commands;

namespace solnerex.core.util
{
    /// <summary>
    /// Downloads a URL off the main thread into the stream that openStream gives for the response
    /// and its length, and completes once the whole response is written. An HTTP error status
    /// comes back as StatusCode, any other failure as Exception.
    /// </summary>
    public class HttpWebRequestCommand : Command
    {
        private readonly string url;
        private readonly Func<Stream, int, Stream> openStream;

        public HttpWebRequestCommand(string url, Func<Stream, int, Stream> openStream)
        {
            this.url = url;
            this.openStream = openStream;
        }

        public bool Succeeded { get; private set; }
        public Exception Exception { get; private set; }
        public HttpStatusCode? StatusCode { get; private set; }

        protected override IEnumerator execute()
        {
            Task download = Task.Run(fetch);
            while (!download.IsCompleted)
            {
                yield return null;
            }
            if (download.Exception != null)
            {
                Exception = download.Exception.GetBaseException();
            }
        }

        private void fetch()
        {
            try
            {
                using (WebResponse response = WebRequest.Create(url).GetResponse())
                {
                    HttpWebResponse http = response as HttpWebResponse;
                    if (http != null)
                    {
                        StatusCode = http.StatusCode;
                    }
                    using (Stream source = response.GetResponseStream())
                    {
                        source.CopyTo(openStream(source, (int)Math.Max(response.ContentLength, 0)));
                    }
                }
                Succeeded = true;
            }
            catch (WebException e) when (e.Response is HttpWebResponse)
            {
                StatusCode = ((HttpWebResponse)e.Response).StatusCode;
            }
        }
    }
}

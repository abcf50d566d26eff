/*
 * Asks the platform provider to connect to the given server as the given client, then checks once
 * per frame until the provider reports it is connected. The status that IFailable exposes starts
 * as NONE.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.platform.providers;

namespace platformCore.authentication
{
    /// <summary>
    /// Opens the platform socket with the token already held, and waits until it is connected.
    /// </summary>
    public class ConnectPlatformSocket : Command, IFailable
    {
        private readonly string platformServer;
        private readonly string client;
        private ErrorInfo status = ErrorInfo.NONE;

        public ConnectPlatformSocket(string platformServer, string client)
        {
            this.platformServer = platformServer;
            this.client = client;
        }

        public ErrorInfo Status() { return status; }

        /// <summary>
        /// This explicit implementation hands IFailable the base command's own Completed value.
        /// </summary>
        bool IFailable.Completed { get { return Completed; } }

        protected override IEnumerator execute()
        {
            PlatformProvider platform = Finder.FindOrThrow<PlatformProvider>();
            platform.Connect(platformServer, client);
            // The loop has no time limit and ends only once Connected turns true.
            while (!platform.Connected)
            {
                yield return null;
            }
        }
    }
}

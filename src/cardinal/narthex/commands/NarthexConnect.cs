using cardinal.src.foyer.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.wargServer;
using System.Collections;

namespace cardinal.narthex.commands
{
    /// <summary>
    /// Connects this device to the gateway (with the queue and error dialogs of ConnectWithUI).
    /// The login commands read Session and DeviceID from it, and ask for a fresh connection to the
    /// same gateway when the session was lost.
    /// </summary>
    public class NarthexConnect : Command, IFailable
    {
        readonly string hostname;
        readonly int port;
        readonly string countryCode;
        ErrorInfo status = ErrorInfo.NONE;

        public NarthexConnect(string hostname, int port, string countryCode, string deviceID)
        {
            this.hostname = hostname;
            this.port = port;
            this.countryCode = countryCode;
            DeviceID = deviceID;
        }

        public string DeviceID { get; private set; }

        public WargSession Session { get; private set; }

        public ErrorInfo Status()
        {
            return status;
        }

        public NarthexConnect GetReconnect()
        {
            return new NarthexConnect(hostname, port, countryCode, DeviceID);
        }

        protected override IEnumerator execute()
        {
            var connect = new ConnectWithUI(hostname, port, countryCode, DeviceID);
            foreach (var step in connect)
            {
                yield return step;
            }
            Session = connect.Session;
            status = connect.Status();
        }

        bool IFailable.Completed { get { return base.Completed; } }
    }
}

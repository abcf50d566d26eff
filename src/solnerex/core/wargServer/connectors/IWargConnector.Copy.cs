/*
 * A connection response pairs a session with a GatewayThrottled value. The connector contract
 * returns a session from Connect.
 */
namespace solnerex.core.wargServer.connectors {
    public struct ConnectionResponse {
        public WargSession Session;
        public GatewayThrottled GatewayThrottled;
    }

    public interface IWargConnector {
        WargSession Connect();
    }
}

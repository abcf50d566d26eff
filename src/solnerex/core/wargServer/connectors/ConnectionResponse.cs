/*
 * Pairs a WargSession with gateway throttling information from a connection attempt.
 */
namespace solnerex.core.wargServer.connectors
{
	public struct ConnectionResponse
	{
		public WargSession Session;
		public GatewayThrottled GatewayThrottled;
	}
}

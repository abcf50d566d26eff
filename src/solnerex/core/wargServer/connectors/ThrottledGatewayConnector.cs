using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using solnerex.core.networking.wargServer;
using solnerex.core.session;

namespace solnerex.core.wargServer.connectors
{
	/// <summary>
	/// A gateway connector whose answer may be GatewayThrottled instead of a session: the caller
	/// waits and connects again with the ticket (SessionID) the throttle carried.
	/// </summary>
	public sealed class ThrottledGatewayConnector : GatewayConnector
	{
		public ThrottledGatewayConnector(string hostname, int port, bool useSSL, string clientVersion, SOLNEREXSystemInfo systemInfo, WargSocketLogger logger)
			: base(hostname, port, useSSL, clientVersion, systemInfo, logger) {}

		public ThrottledGatewayConnector(string hostname, int port, bool useSSL, string clientVersion, IDictionary<string, string> clientParameters,
										WargSocketLogConfiguration logConfiguration, X509Certificate2Collection serverCertificates, X509Certificate2Collection clientCertificates)
			: base(hostname, port, useSSL, clientVersion, clientParameters, logConfiguration, serverCertificates, clientCertificates) {}

		public ConnectionResponse Connect(out ErrorInfo error)
		{
			return connect(null, out error);
		}

		public ConnectionResponse Connect(SessionID ticket, out ErrorInfo error)
		{
			return connect(ticket, out error);
		}
	}
}

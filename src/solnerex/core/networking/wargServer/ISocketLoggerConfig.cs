namespace solnerex.core.networking.wargServer
{
	/// <summary>
	/// Which connection lifecycle events of the socket are logged.
	/// </summary>
	public interface ISocketLoggerConfig
	{
		bool LogConnected { get; }
		bool LogConnecting { get; }
		bool LogDisconnected { get; }
		bool LogDisconnecting { get; }
		bool LogAuthenticatingSsl { get; }
		bool LogAuthenticatedSsl { get; }
		bool LogConnectException { get; }
	}
}

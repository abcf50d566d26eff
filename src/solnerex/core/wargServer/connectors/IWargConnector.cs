/*
 * Opens a server connection and returns the resulting WargSession.
 */
namespace solnerex.core.wargServer.connectors
{
	public interface IWargConnector
	{
		WargSession Connect();
	}
}

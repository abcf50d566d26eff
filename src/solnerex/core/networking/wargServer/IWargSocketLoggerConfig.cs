using solnerex.core.networking.wargServer.raw;
using solnerex.core.networking.wargServer.serialized;

namespace solnerex.core.networking.wargServer
{
	/// <summary>
	/// The whole logging configuration of a game server socket: socket, frame and message events.
	/// </summary>
	public interface IWargSocketLoggerConfig : ISocketLoggerConfig, IRawLoggerConfig, ISerialLoggerConfig
	{
	}
}

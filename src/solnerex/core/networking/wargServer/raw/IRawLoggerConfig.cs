namespace solnerex.core.networking.wargServer.raw
{
	/// <summary>
	/// Which frame-level events of the socket are logged.
	/// </summary>
	public interface IRawLoggerConfig
	{
		bool LogReadingMessage { get; }
		bool LogReadMessage { get; }
		bool LogWritingMessage { get; }
		bool LogWroteMessage { get; }
		bool LogReadBytes { get; }
		bool LogReadingBytes { get; }
		bool LogWritingBytes { get; }
		bool LogWroteBytes { get; }
	}
}

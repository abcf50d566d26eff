namespace solnerex.core.networking.wargServer.serialized
{
	/// <summary>
	/// Which events of turning frames into messages (and back) are logged.
	/// </summary>
	public interface ISerialLoggerConfig
	{
		bool LogDecompressingBytes { get; }
		bool LogDecompressedBytes { get; }
		bool LogDeserializingJson { get; }
		bool LogReadingMessage { get; }
		bool LogReadMessage { get; }
		bool LogReadUnparseableMessage { get; }
		bool LogWritingMessage { get; }
		bool LogWroteMessage { get; }
		bool LogSerializedJson { get; }
		bool LogOpeningBundle { get; }
		bool LogEndOfBundle { get; }
		bool LogUnpackingBundleMessage { get; }
	}
}

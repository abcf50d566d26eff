/*
 * Answers every logging question of a game server socket with the one flag given at construction,
 * so the socket logs all of its connection, frame and serialization events or none of them.
 */
namespace solnerex.core.networking.wargServer
{
	/// <summary>
	/// Logs every event or none of them.
	/// </summary>
	public sealed class BasicLoggerConfig : IWargSocketLoggerConfig
	{
		/// <summary>
		/// Set only in the constructor, so an instance's choice holds for its whole life; switching
		/// logging needs a new config.
		/// </summary>
		private readonly bool enabled;

		public BasicLoggerConfig(bool enabled)
		{
			this.enabled = enabled;
		}

		public bool LogConnected { get { return enabled; } }
		public bool LogConnecting { get { return enabled; } }
		public bool LogDisconnected { get { return enabled; } }
		public bool LogDisconnecting { get { return enabled; } }
		public bool LogAuthenticatingSsl { get { return enabled; } }
		public bool LogAuthenticatedSsl { get { return enabled; } }
		public bool LogConnectException { get { return enabled; } }
		/// <summary>
		/// This property and the next three each answer both IRawLoggerConfig and
		/// ISerialLoggerConfig, which declare the same names, so frame and serialization logging of
		/// messages cannot be set apart here.
		/// </summary>
		public bool LogReadingMessage { get { return enabled; } }
		public bool LogReadMessage { get { return enabled; } }
		public bool LogWritingMessage { get { return enabled; } }
		public bool LogWroteMessage { get { return enabled; } }
		public bool LogReadBytes { get { return enabled; } }
		public bool LogReadingBytes { get { return enabled; } }
		public bool LogWritingBytes { get { return enabled; } }
		public bool LogWroteBytes { get { return enabled; } }
		public bool LogDecompressingBytes { get { return enabled; } }
		public bool LogDecompressedBytes { get { return enabled; } }
		public bool LogDeserializingJson { get { return enabled; } }
		public bool LogReadUnparseableMessage { get { return enabled; } }
		public bool LogSerializedJson { get { return enabled; } }
		public bool LogOpeningBundle { get { return enabled; } }
		public bool LogEndOfBundle { get { return enabled; } }
		public bool LogUnpackingBundleMessage { get { return enabled; } }
	}
}

namespace solnerex.core.platform.websocket.incoming
{
	/// <summary>
	/// Queued by the socket itself when its connection ends; Clean when it was closed on purpose.
	/// </summary>
	public class SocketDisconnected : TypedMessage
	{
		public SocketDisconnected(bool clean)
		{
			Clean = clean;
		}

		public readonly bool Clean;
	}
}

namespace solnerex.core.platform.websocket
{
	/// <summary>
	/// Takes messages from the socket's thread for dispatch on the main thread.
	/// </summary>
	public interface IMessageDispatcher
	{
		void QueueMessage(TypedMessage msg);
	}
}

namespace solnerex.core.wargServer.messages
{
	/// <summary>
	/// Stands for a message read from the server that is no known message type; Message is what
	/// the JSON reader made of it.
	/// </summary>
	public sealed class Unparseable : NetworkMessageEvent
	{
		public Unparseable(object message)
		{
			Message = message;
		}

		public readonly object Message;
	}
}

/*
 * Keeps a bounded queue of received chat lines for each sender ID. A sender's queue is created on
 * their first line and trimmed from the oldest end.
 */
using System.Collections.Generic;
using solnerex.core.platform.websocket.incoming;

namespace solnerex.core.platform.providers
{
	/// <summary>
	/// The chat lines received, the latest historyPerUser of each sender.
	/// </summary>
	public class PlatformChat
	{
		private readonly int historyPerUser;
		private readonly Dictionary<string, Queue<ChatReceived>> history = new Dictionary<string, Queue<ChatReceived>>();

		public PlatformChat(int historyPerUser)
		{
			this.historyPerUser = historyPerUser;
		}

		public void HandleMessage(ChatReceived msg)
		{
			Queue<ChatReceived> lines;
			if (!history.TryGetValue(msg.From, out lines)) {
				lines = new Queue<ChatReceived>();
				history.Add(msg.From, lines);
			}
			// The line is added before trimming. With historyPerUser 3, a fourth line drops the
			// first one, and at 0 or below no line is kept.
			lines.Enqueue(msg);
			while (lines.Count > historyPerUser) lines.Dequeue();
		}

		public void Clear()
		{
			history.Clear();
		}
	}
}

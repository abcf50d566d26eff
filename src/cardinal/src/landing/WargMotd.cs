using cardinal.src.landing.messages.incoming;
using cardinal.src.landing.messages.outgoing;
using solnerex.core;
using solnerex.core.data.@async;
using solnerex.core.session;
using UnityEngine;

namespace cardinal.src.landing
{
	/// <summary>
	/// The server's message of the day: Request asks for it, and Initialized turns true once the
	/// answer has come. Message is null while there is none.
	/// </summary>
	public class WargMotd : MonoBehaviour, IAsyncData
	{
		private SessionProvider session;

		public bool Initialized { get; private set; }

		public MessageOfTheDay Message { get; private set; }

		private void Start()
		{
			Finder.FindOrThrow(out session);
			session.AddListener<MessageOfTheDay>(handle);
		}

		private void OnDestroy()
		{
			if (session != null)
			{
				session.RemoveListener<MessageOfTheDay>(handle);
			}
		}

		public void Request()
		{
			Finder.FindOrThrow<SessionProvider>().Write(new GetMessageOfTheDay());
		}

		private void handle(MessageOfTheDay msg)
		{
			Message = string.IsNullOrEmpty(msg.ID) ? null : msg;
			Initialized = true;
		}
	}
}

/*
 * Routes each network message raised by the session. Start looks up the command executor, session
 * and game queue, keeps the object across scene loads and subscribes handle. For each message,
 * handle first runs the command built from the handlers table when the exact runtime type has an
 * entry. It then separately forwards game messages to the game queue, or passes MatchFound to the
 * queue.
 */
using cardinal.match.selectionUnblocking;
using cardinal.matchMaking.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.match;
using solnerex.core.matchmaking.messages.incoming;
using solnerex.core.networking.wargServer.messages.outgoing;
using solnerex.core.session;
using UnityEngine;
using zen.src.matchMaking.commands;
using zen.src.matchMaking.messages;

namespace cardinal.network
{
	public class CommandParser : MonoBehaviour
	{
		/// <summary>
		/// Keys are matched by exact runtime type, so a subclass of one of these message types gets
		/// no command.
		/// </summary>
		private readonly System.Collections.Generic.Dictionary<System.Type,System.Func<object,Command>> handlers
			= new System.Collections.Generic.Dictionary<System.Type,System.Func<object,Command>>
			{
				{ typeof(MatchFound),           m => MatchFoundCommand.FromMessage((MatchFound) m)},
				{ typeof(MatchQueueEntered),    m => MatchQueueEnteredCommand.FromMessage((MatchQueueEntered) m)},
				{ typeof(MatchQueuePlayerEntered),m => MatchQueuePlayerEnteredCommand.FromMessage((MatchQueuePlayerEntered) m)},
				{ typeof(SystemMessage),        m => SystemMessageCommand.FromMessage((SystemMessage) m)},
				{ typeof(SystemMessageULB),     m => SystemMessageULBCommand.FromMessage((SystemMessageULB) m)},
			};


		private SessionProvider session;
		private GameMessageQueueBase gameQueue;
		private CommandExecutor executor;

		private void Start()
		{
			executor = Finder.FindOrThrow<CommandExecutor>();
			DataProvider.Get(out session);
			gameQueue = DataProvider.Get<GameMessageQueueBase>();
			// Keeping the object across scene loads keeps the subscription alive when scenes
			// change.
			DontDestroyOnLoad(this);
			session.AddListener<NetworkMessageEvent>(handle);
		}

		private void handle(NetworkMessageEvent message)
		{
			System.Func<object,Command> handler;
			// Running a command doesn't stop further handling, so a message can both produce a
			// command and be queued.
			if(handlers.TryGetValue(message.GetType(),out handler))
				executor.Execute(handler(message));
			if(message is IGameMessage)
			{
				// PlayerStillInGame is dropped before the game ID check and is never queued.
				if(message is solnerex.core.match.messages.incoming.PlayerStillInGame)
					return;
				var gameMessage = (IGameMessage) message;
				// On a mismatch, the message is logged locally and reported to the server with
				// both IDs (an empty string for null) and the message type name, then discarded.
				if(gameMessage.GameID != gameQueue.GameID)
				{
					Debug.LogWarning("Received unexpected game message. GameID does not match");
					session.Write(new LogClientError("InvalidGameMessage","GameID does not match",new System.Collections.Generic.Dictionary<string,string>
					{
						{ "expected",gameQueue.GameID == null ? string.Empty : (string) gameQueue.GameID },
						{ "received",gameMessage.GameID == null ? string.Empty : (string) gameMessage.GameID },
						{ "messageName",gameMessage.GetType().Name }
					},false));
					return;
				}
				gameQueue.Enqueue(gameMessage);
			} else if(message is MatchFound)
				gameQueue.MatchFound((MatchFound) message);
		}
	}
}

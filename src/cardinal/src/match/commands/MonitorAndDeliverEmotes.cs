/*
 * Command coroutine that moves opponent chat messages into the match as emotes. It runs only when
 * a chat queue provider is found for the same game ID. It dequeues every queued message within one
 * frame and waits a frame only when the queue is empty. It stops once the chat's game ID changes
 * and then ends the chat session for the original game.
 */
using System.Collections;

using UnityEngine;

using cardinal.src.emotes;

using solnerex.core.chat.messages.incoming;
using solnerex.core.commands;

using hydra.enums;

namespace cardinal.src.match.commands
{
	public class MonitorAndDeliverEmotes : Command
	{
		private readonly HydraMatchData match;

		public MonitorAndDeliverEmotes(HydraMatchData match)
		{
			this.match = match;
		}

		protected override IEnumerator execute()
		{
			cardinal.src.chat.ChatQueueProvider chat;
			if (match != null && solnerex.core.Finder.TryFind(out chat) && match.GameID == chat.GameID)
			{
				var gameID = match.GameID;

				// gameID is captured once, so the loop can notice the chat provider switching to
				// another game.
				bool running = true;
				while (running)
				{
					if (match == null || chat.GameID != gameID)
					{
						running = false;
					}
					else if (chat.Count == 0)
					{
						yield return null;
					}
					else
					{
						NotifyPrivateChat notification = chat.Dequeue();
						var accountID = notification.UserInfo.AccountID;
						// Messages from the local account are dequeued but dropped, so only other
						// players' lines become emotes.
						if (accountID != match.SelfAccountID)
						{
							Emotes emote;
							// The message text must be an Emotes name. Any other text is logged
							// and discarded.
							if (!EnumUtil.TryParse(notification.Message, out emote))
							{
								Debug.LogError("Message could not be parsed to emote: " + notification.Message);
							}
							else
							{
								match.EnqueueEmote(accountID, new AvatarLine(emote));
							}
						}
					}
				}

				// This runs only after the loop exits because the game ID changed. It ends the
				// session for the game the loop was watching.
				chat.EndSession(gameID);
			}
		}
	}
}

/*
 * Resigns the current match. It marks the match model as resigned, then either resigns the local
 * offline match or sends a resign request to the server, unless the message queue has already seen
 * the game complete.
 */
using System.Collections;

using UnityEngine;

using solnerex.core;
using solnerex.core.session;
using solnerex.core.networking.wargServer.messages.outgoing;
using solnerex.core.commands;
using solnerex.core.data.providers;

using zen.match;
using zen.src.matchMaking.messages;

namespace zen.match.commands
{
	public class ResignMatch : Command
	{
		protected override IEnumerator execute()
		{
            MatchModel model = Finder.FindOrThrow<MatchModel>();
            // Set before either branch, so the model shows the resignation whichever path runs.
            model.HasResigned = true;
			if (Finder.TryFind<offlinePlay.OfflineMatch>() != null)
			{
				Finder.FindOrThrow<offlinePlay.OfflineMatch>().Resign();
			}
			else
			{
				ZenMatchData data = ZenMatchData.Find();
				SessionProvider session = Finder.FindOrThrow<SessionProvider>();

				SimpleGameMessageQueue messageQueue = Finder.FindOrThrow<SimpleGameMessageQueue>();
				// No resign request is sent once GameCompletedRcvd is set.
				if (!messageQueue.GameCompletedRcvd)
				{
					session.Write(new ResignPBMGame(Finder.FindOrThrow<SimpleGameMessageQueue>().GameID));
				}
			}
			// Finishes in its first step, without waiting a frame.
			yield break;
		}
	}
}

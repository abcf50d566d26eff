// The game server stand-in's answer to a player removing observers from their match: it keeps no
// observers of its own, so it confirms the removal of the accounts the player named (none when the
// player named none) with StopBeingObservedBy.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Social
	{
		/// <summary>Adds the reply for a kick of observers; false for any other message.</summary>
		public static bool Answer(Account account, string name, JsonObject fields, List<JsonObject> replies)
		{
			if (account == null || name != "KickObservers")
				return false;
			var kicked = fields["accountIDs"] as JsonArray;
			replies.Add(Answers.Envelope("StopBeingObservedBy", new JsonObject { ["accountIDs"] = kicked == null ? new JsonArray() : kicked.DeepClone() }));
			return true;
		}
	}
}

// The game server stand-in's answer to a player removing observers from their match: it keeps no
// observers of its own, so it confirms the removal of the accounts the player named (none when the
// player named none) with StopBeingObservedBy. With the friends service's stand-in running
// (--friends), the session options point friendsURL at it and each login is granted a friends
// session (GrantedSocialSession).
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Social
	{
		/// <summary>The friends service's stand-in, when the server runs one.</summary>
		public static FriendsEndpoint Friends;

		/// <summary>The options of a granted session: friendsURL when the friends service runs.</summary>
		public static JsonObject Options()
		{
			return Friends == null ? new JsonObject() : new JsonObject { ["friendsURL"] = Friends.URL };
		}

		/// <summary>After a login: the account's friends session, when the friends service runs.</summary>
		public static void GrantFriendsSession(Account account, List<JsonObject> replies)
		{
			if (Friends != null && account != null)
				replies.Add(Answers.Envelope("GrantedSocialSession", new JsonObject { ["friendResponse"] = Friends.Grant(account) }));
		}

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

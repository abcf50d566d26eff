/*
 * Request message that asks for the ranks of a list of accounts on one named leaderboard; the
 * JsonName attributes set the field names boardName and friends.
 */
using UnityEngine;
using solnerex.core.account;
using System.Collections.Generic;
using core.data.JSON;
using JsonFx.Json;

namespace zen.src.leaderboards
{
    [SolnerexJsonMessage(false)]
	public class GetFriendRanks
	{
        [JsonName("boardName")]
        public string BoardName;
        [JsonName("friends")]
        public List<AccountID> Friends;

        public GetFriendRanks(string name, List<AccountID> ids)
        {
            BoardName = name;
            Friends = ids;
        }
	}
}

/*
 * Plain holder of usernames, an AI count and a request GUID, without any JSON name attributes.
 */
using System;

namespace zen.src.matchMaking.messages
{
    public class FriendGameRequest
    {
        public string[] usernames;
        public int numberOfAI;
        public Guid requestID;
    }
}

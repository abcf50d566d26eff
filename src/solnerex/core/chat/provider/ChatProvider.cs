using System.Collections.Generic;
using System.Linq;
using solnerex.core.account;
using solnerex.core.chat.data;
using solnerex.core.chat.messages.incoming;
using solnerex.core.session;
using UnityEngine;

namespace solnerex.core.chat.provider
{
    /// <summary>
    /// Keeps the private conversations of this session, one history per other account. The server
    /// sends each private message to its sender too, so both sides of a conversation arrive here.
    /// Messages with a purpose (emotes and the like) are no conversation and are not kept; nor are
    /// those the endorser, when there is one, does not let the player see.
    /// </summary>
    public class ChatProvider : MonoBehaviour
    {
        private readonly Dictionary<AccountID, List<PrivateChatMessage>> histories = new Dictionary<AccountID, List<PrivateChatMessage>>();
        private SessionProvider session;

        private void Start()
        {
            Finder.FindOrThrow(out session);
            session.AddListener<NotifyPrivateChat>(handle);
            session.AddListener<SessionProvider.Disconnected>(evt => histories.Clear());
        }

        public IEnumerable<PrivateChatMessage> GetPrivateMessageHistory(AccountID accountID)
        {
            List<PrivateChatMessage> history;
            return histories.TryGetValue(accountID, out history) ? history : Enumerable.Empty<PrivateChatMessage>();
        }

        private void handle(NotifyPrivateChat evt)
        {
            if (evt.Purpose != null || evt.UserInfo == null || evt.ToUserInfo == null)
                return;

            AccountID self = session.Session.Authentication.Success.Account.AccountID;
            AccountID other = evt.UserInfo.AccountID == self ? evt.ToUserInfo.AccountID : evt.UserInfo.AccountID;

            IPrivateChatMessageEndorser endorser;
            if (Finder.TryFind(out endorser) && !endorser.CanSeeMessagesFromAccount(other))
                return;

            List<PrivateChatMessage> history;
            if (!histories.TryGetValue(other, out history))
            {
                history = new List<PrivateChatMessage>();
                histories[other] = history;
            }
            history.Add(new PrivateChatMessage(evt));
        }
    }
}

using solnerex.core.account;
using solnerex.core.chat.messages.incoming;
using solnerex.core.data.composition;

namespace solnerex.core.chat.data
{
    /// <summary>
    /// One line of a private conversation: who wrote it and what.
    /// </summary>
    public class PrivateChatMessage : DataComponent
    {
        public readonly AccountID SenderID;
        public readonly string SenderUsername;
        public readonly string Message;

        public PrivateChatMessage(NotifyPrivateChat notification)
        {
            SenderID = notification.UserInfo.AccountID;
            SenderUsername = notification.UserInfo.DisplayName;
            Message = notification.Message;
        }
    }
}

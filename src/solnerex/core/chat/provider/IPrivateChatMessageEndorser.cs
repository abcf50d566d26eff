using solnerex.core.account;

namespace solnerex.core.chat.provider
{
    /// <summary>
    /// Decides whether private chat with an account is allowed, both ways.
    /// </summary>
    public interface IPrivateChatMessageEndorser
    {
        bool CanSendMessagesToAccount(AccountID accountID);

        bool CanSeeMessagesFromAccount(AccountID accountID);
    }
}

using System.Collections;
using solnerex.core.account;
using solnerex.core.chat.messages.outgoing;
using solnerex.core.commands;
using solnerex.core.session;

namespace solnerex.core
{
    /// <summary>
    /// Sends a private chat message to one account; a purpose (null for a conversation line) tags
    /// messages that are no conversation. The server hands the message back to its sender too, so
    /// the ChatProvider keeps it from there.
    /// </summary>
    public class SendPrivateChatMessage : Command
    {
        private readonly AccountID accountID;
        private readonly string message;
        private readonly string purpose;

        public SendPrivateChatMessage(AccountID accountID, string message, string purpose)
        {
            this.accountID = accountID;
            this.message = message;
            this.purpose = purpose;
        }

        protected override IEnumerator execute()
        {
            Finder.FindOrThrow<SessionProvider>().Write(new PrivateChat(accountID, message, purpose));
            yield break;
        }
    }
}

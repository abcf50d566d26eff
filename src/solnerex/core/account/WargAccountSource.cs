/*
 * Keeps the shared AccountProvider in step with the game server session. It listens on the session
 * provider: Connected fills the provider from the account in the session's successful
 * authentication, Disconnected clears it, and the two property messages change the held account in
 * place after checking that their account ID matches. If the session is already initialized when
 * this is built, the provider is filled at once instead of waiting for the next Connected.
 */
using System;
using solnerex.core.account.messages.incoming;
using solnerex.core.data.@async;
using solnerex.core.session;

namespace solnerex.core.account{
    /// <summary>
    /// Sets up account data using session data.
    /// </summary>
    public class WargAccountSource : WargSource, IAccountSource {
        private readonly AccountProvider accountProvider;

        public WargAccountSource(AccountProvider accountProvider, SessionProvider sessionProvider) : base(sessionProvider){
            this.accountProvider = accountProvider;

            sessionProvider.AddListener<SessionProvider.Connected>(onConnect);
            sessionProvider.AddListener<SessionProvider.Disconnected>(onDisconnect);
            sessionProvider.AddListener<AccountPropertiesUpdated>(onAccountPropertiesUpdated);
            sessionProvider.AddListener<AccountPropertyRemoved>(onAccountPropertyRemoved);

            if (sessionProvider.Initialized)
                accountProvider.Initialize(sessionProvider.Session.Authentication.Success.Account);
        }

        /// <summary>
        /// Empty because account data only arrives through the session events above.
        /// </summary>
        void IAccountSource.Request(){
        }

        public override void Initialize(){}

        private void onConnect(SessionProvider.Connected evt){
            accountProvider.Initialize(sessionProvider.Session.Authentication.Success.Account);
        }

        private void onDisconnect(SessionProvider.Disconnected evt){
            accountProvider.Clear();
        }

        private void onAccountPropertiesUpdated(AccountPropertiesUpdated msg){
            // Account throws when the provider is cleared or not yet initialized, so an update
            // arriving before connect or after disconnect fails here.
            if (msg.AccountID != accountProvider.Account.AccountID) {
                throw new ArgumentException("AccountID does not match.");
            }

            accountProvider.Account.UpdateWith(msg.Attributes);
        }

        private void onAccountPropertyRemoved(AccountPropertyRemoved msg){
            if (msg.AccountID != accountProvider.Account.AccountID) {
                throw new ArgumentException("AccountID does not match.");
            }

            // Checked before the removal below reads its Name.
            if (msg.Attribute == null) {
                throw new ArgumentException("Attribute is null.");
            }

            accountProvider.Account.Remove(msg.Attribute.Name);
        }
    }
}

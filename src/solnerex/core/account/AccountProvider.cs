using System;
using System.Linq;
using solnerex.core.data.@async;
using solnerex.core.data.providers;
using solnerex.core.session;
using UnityEngine;

namespace solnerex.core.account {
    /// <summary>
    /// Provides account information from current authentication.
    /// </summary>
    public sealed class AccountProvider : DataProvider, IAsyncData<AccountComponent> {
        private static readonly Type[] requiredComponents = new[] {typeof (AccountComponent) };

        private IAccountFactory factory;

        private IAccountSource source;

        /// <summary>
        /// The account information from the server.
        /// </summary>
        public AccountComponent Account {
            // Reading before Initialize or after Clear throws rather than returning null.
            get {
                if (!Initialized)
                    throw new InvalidOperationException();

                return _Account;
            }

            private set { _Account = value; }
        }

        private AccountComponent _Account;

        AccountComponent IAsyncData<AccountComponent>.Data {
            get { return Account; }
        }

        /// <summary>
        /// Supplies a factory for used in creating the account provider.
        /// </summary>
        /// <param name="factory"></param>
        public void SetFactory(IAccountFactory factory){
            this.factory = factory;
        }

        /// <summary>
        /// Sets the source for requesting an account entity.
        /// </summary>
        /// <param name="source"></param>
        public void SetSource(IAccountSource source){
            this.source = source;
        }

        /// <summary>
        /// Sets up the account provider with given data.
        /// </summary>
        /// <param name="account"></param>
        public void Initialize(SerializableAccount account){
            // SetFactory must have been called first; the factory turns the server's account data
            // into the component.
            AccountComponent accountComponent = factory.Create(account);

            Account = accountComponent;

            // Account is assigned before Initialized is set, and markDirty runs last, once both
            // are in place.
            Initialized = true;

            markDirty();
        }

        /// <summary>
        /// Removes all previous data.
        /// </summary>
        public void Clear(){
            // Drops the account and resets Initialized, so the Account getter throws until the
            // next Initialize.
            Account = null;

            Initialized = false;
        }

        /// <summary>
        /// SetSource must have been called first; this only forwards the request.
        /// </summary>
        void IAsyncData.Request(){
            source.Request();
        }

        /// <summary>
        /// Finds the share instance of AccountProvider.
        /// </summary>
        public static AccountProvider Find(){
            return Get<AccountProvider>();
        }
    }
}

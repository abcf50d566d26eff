using System;
using solnerex.core.ids;

namespace solnerex.core.account {

    /// <summary>
    /// The server's ID of an account; a distinct type keeps it apart from other ID kinds.
    /// </summary>
    public class AccountID : TypedID<AccountID> {
        public AccountID(string id) : base(id) {}
        public AccountID(Guid id) : base(id) {}
    }
}

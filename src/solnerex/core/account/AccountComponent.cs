using solnerex.core.attributes;
using solnerex.core.data.composition;

namespace solnerex.core.account {

    /// <summary>
    /// The signed-in account as a data component: its ID, name and attributes, kept up to date by
    /// the server's pushed changes.
    /// </summary>
    public class AccountComponent : DataComponent {

        public AccountComponent(SerializableAccount account){
            AccountID = account.AccountID;
            Username = account.Username;
            attributes = account.Attributes ?? new MutableAttributes();
        }

        public AccountID AccountID { get; private set; }

        public string Username { get; private set; }

        public MutableAttribute<T> GetAttribute<T>(AttributeDefinition<T> definition){
            return attributes.GetAttribute(definition);
        }

        public void UpdateWith(MutableAttributes changes){
            attributes.UpdateWith(changes);
        }

        /// <summary>
        /// The stored attribute of that key is cleared in place, so views of it see the removal.
        /// </summary>
        public void Remove(int name){
            var attribute = attributes.GetAttribute(name) as IMutableAttribute;
            if (attribute != null) attribute.Clear();
        }

        public void UpdateUsername(string username){
            Username = username;
        }

        private readonly MutableAttributes attributes;

        /// <summary>
        /// Read access to the account's attributes; later changes show through.
        /// </summary>
        public ReadOnlyAttributes Attributes {
            get { return attributes; }
        }
    }
}

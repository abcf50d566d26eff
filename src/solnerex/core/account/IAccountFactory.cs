namespace solnerex.core.account {

    /// <summary>
    /// Makes the game's account component from the account data the server sent.
    /// </summary>
    public interface IAccountFactory {
        AccountComponent Create(SerializableAccount account);
    }
}

namespace solnerex.core.account {

    /// <summary>
    /// Where AccountProvider's account data comes from.
    /// </summary>
    public interface IAccountSource {
        void Request();
    }
}

namespace cardinal.store
{
    /// <summary>
    /// Abstract enum for different states in store purchase.
    /// </summary>
    public enum StorePurchaseState
    {
        /// <summary>
        /// Waiting for user interaction to start.
        /// </summary>
        Waiting,

        /// <summary>
        /// Authorizing store purchase.
        /// </summary>
        Authorizing,

        /// <summary>
        /// Awaiting purchase transaction.
        /// </summary>
        Purchasing,

        /// <summary>
        /// Purchase operation complete.
        /// </summary>
        Complete
    }
}

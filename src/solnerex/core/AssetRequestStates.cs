namespace solnerex.core
{
    /// <summary>
    /// The course of an asset request: Initialized, then Loading, ending Loaded, Failed or
    /// Interrupted.
    /// </summary>
    public enum AssetRequestStates
    {
        Initialized,
        Loading,
        Loaded,
        Failed,
        Interrupted
    }
}

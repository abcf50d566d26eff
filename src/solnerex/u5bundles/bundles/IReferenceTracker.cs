namespace solnerex.u5bundles.bundles
{
    /// <summary>
    /// Tells whether the holder of an asset reference still lives, and names it for diagnostics.
    /// </summary>
    public interface IReferenceTracker
    {
        bool StillAlive();
        string GetSourceName();
    }
}

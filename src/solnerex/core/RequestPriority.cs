namespace solnerex.core
{
    /// <summary>
    /// How urgently an asset is wanted; retries are made at High.
    /// </summary>
    public enum RequestPriority
    {
        Normal,
        High,
        Immediate
    }
}

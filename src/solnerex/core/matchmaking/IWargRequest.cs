namespace solnerex.core.matchmaking
{
    /// <summary>
    /// A matchmaking request that is itself the message sent to the server.
    /// </summary>
    public interface IWargRequest
    {
    }
}

namespace solnerex.core.matchmaking
{
    /// <summary>
    /// A request for a match, handed to MatchmakingProvider.RequestMatch.
    /// </summary>
    public interface IRequest
    {
    }
}

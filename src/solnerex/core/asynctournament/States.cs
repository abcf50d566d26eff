namespace solnerex.core.asynctournament
{
    /// <summary>
    /// Where a tournament stands for this account at the server's current time.
    /// </summary>
    public enum States
    {
        Unknown,
        Hidden,
        NotEntered,
        EnteredWithNoGamesPlayed,
        Playing,
        Expired,
        Closed,
        Concluded
    }
}

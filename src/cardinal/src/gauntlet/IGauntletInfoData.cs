namespace cardinal.src.gauntlet
{
    /// <summary>
    /// Marks the rows of the gauntlet info list: stats rows and reward rows.
    /// </summary>
    public interface IGauntletInfoData
    {
    }
}

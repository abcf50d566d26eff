using core.data.JSON;



namespace cardinal.src.ranked.messages.outgoing
{
    /// <summary>
    /// use to send the msg which prompt server to start cycle two of send (Event PendingRankedRewardsMsg),Message handle in collect ranked reward command
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class RequestRankedRewards { }
}

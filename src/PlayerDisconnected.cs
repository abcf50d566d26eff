/*
 * Game message naming a disconnected account, with an integer wait time.
 */
using core.data.JSON;
using solnerex.core.account;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class PlayerDisconnected : GameMessage
{
    [JsonName("accountID")]
    public AccountID AccountID;
    
    [JsonName("waitTime")]
    public int WaitTime;
}

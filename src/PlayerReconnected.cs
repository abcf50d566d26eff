/*
 * Game message naming a reconnected player by account ID.
 */
using core.data.JSON;
using solnerex.core.account;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class PlayerReconnected : GameMessage
{
    [JsonName("accountID")]
    public AccountID AccountID;
}

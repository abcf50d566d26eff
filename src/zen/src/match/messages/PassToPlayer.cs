/*
 * JSON game message that names the player to pass to, by account ID and username.
 */
using core.data.JSON;
using solnerex.core.account;
using JsonFx.Json;

namespace zen.src.match.messages {
  public class PassToPlayer : GameMessage {
    [JsonName("accountID")]
    public AccountID AccountID;
    [JsonName("username")]
    public string Username;
  }
}

/*
 * Game message whose only payload is an account ID, serialized under the JSON key accountID.
 */
using JsonFx.Json;

using solnerex.core.account;
using core.data.JSON;

[SolnerexJsonMessage(false)]
public class ActivePlayerSet : GameMessage
{
	[JsonName("accountID")]
	public AccountID AccountID;
}

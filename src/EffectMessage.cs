/*
 * Base for effect messages: a game ID plus a name that, when unset, is derived from the runtime
 * type.
 */
using core.data.JSON;
using solnerex.core.match;

[SolnerexJsonEffect]
public class EffectMessage : IGameMessage
{
	[JsonFx.Json.JsonName("gameID")]
	public GameID GameID { get; set; }

	[JsonFx.Json.JsonName("name")]
	private string _Name;

	public string Name { 
		get {
			return (_Name ?? (MessageUtil.MessageNameFromType (GetType ())));
		}
		private set {
			_Name = value;
		}
	}
}

/// <summary>
/// JSON-mapped record that pairs a game ID and an ability ID with a description string and a
/// selection type string.
/// </summary>
public class SelectableAction {
	[JsonFx.Json.JsonName("gameID")]
	public solnerex.core.match.GameID GameID;
	[JsonFx.Json.JsonName("actionID")]
	public solnerex.core.match.AbilityID ActionID;
	[JsonFx.Json.JsonName("description")]
	public string Description;
	[JsonFx.Json.JsonName("selectionType")]
	public string SelectionType;
}

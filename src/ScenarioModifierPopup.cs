/*
 * A game message whose name, description and image fields are read from the JSON keys given in
 * each JsonName attribute.
 */
using core.data.JSON;
using solnerex.core.localization;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class ScenarioModifierPopup : GameMessage
{
	[JsonName("name")]
	public LocalizableText Name;

	[JsonName("description")]
	public LocalizableText Description;

	[JsonName("image")]
	public string Image;
}

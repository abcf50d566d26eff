/*
 * Selection message read from the JSON fields buttons, sourceEntity and selectionParams, which
 * carries button attribute sets, a source entity and a parameter map.
 */
using solnerex.core.attributes;
using core.data.JSON;
using solnerex.core.match;
using solnerex.core.match.selection.messages;
using JsonFx.Json;
using System.Collections.Generic;
using UnityEngine.Serialization;

[SolnerexJsonMessage(false)]
public class ArchetypeCustomChoiceRequired : SelectionMessage, ISelectionParams
{
	[JsonName("buttons")]
	public List<MutableAttributes> Buttons;
	[JsonName("sourceEntity")]
	public EntityID SourceEntity;
	[JsonName("selectionParams")]
	public Dictionary<string, object> SelectionParams;

	/// <summary>
	/// Returns the SelectionParams dictionary itself, not a copy.
	/// </summary>
	public Dictionary<string, object> Params
	{
		get { return SelectionParams; }
	}
}

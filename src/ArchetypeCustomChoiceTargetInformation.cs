using System.Collections.Generic;

using JsonFx.Json;

using solnerex.core.attributes;

/// <summary>
/// Target information for custom archetype choice targeting.
/// Please consult the data driven AI documentation for more details.
/// </summary>
public class ArchetypeCustomChoiceTargetInformation : TargetInformation
{
	/// <summary>
	/// JSON keys come from the JsonName attributes, so renaming these fields does not change the
	/// wire format.
	/// </summary>
	[JsonName("archs")]
	public List<MutableAttributes> Archs;
	
	[JsonName("random")]
	public bool Random;
	
	[JsonName("sortType")]
	public string SortType;
}

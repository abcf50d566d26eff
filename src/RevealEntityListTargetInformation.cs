/*
 * JSON target data mapping each revealed entity's ID to its read-only attributes.
 */
using System.Collections.Generic;

using JsonFx.Json;

using solnerex.core.match;
using solnerex.core.attributes;

public class RevealEntityListTargetInformation : EntityListTargetInformation
{
	[JsonName("revealEntities")]
	public Dictionary<EntityID,ReadOnlyAttributes> RevealEntities;
}

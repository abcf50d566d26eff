/*
 * Exposes an entity's archetype ID attribute, fetched once at construction, as a component.
 */
using solnerex.core.archetypes;
using solnerex.core.attributes;

using hydra.attributes;

public class EntityArchIDData : AttributeComponent<ArchetypeID>
{
	public EntityArchIDData(ReadOnlyAttributes attributes) : base(attributes.GetAttribute<ArchetypeID>(HydraAttributes.ArchID))
	{
	}
}

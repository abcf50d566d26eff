/*
 * Reads a pack's grouping and its open-instead products from the pack's attributes.
 */
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using hydra.attributes;

namespace cardinal.data
{
	public class PackData : DataComponent
	{
		public readonly ArchetypeID PackGroupID;
		public readonly ArchetypeID[] OpenPriorityProducts;

		public PackData(ReadOnlyAttributes attributes, ArchetypeID archetypeID)
		{
			// Falls back to the pack's own archetype ID when no group value is set, so an
			// ungrouped pack forms a group of one.
			PackGroupID = attributes.GetAttribute(HydraAttributes.GroupWithProduct).Value ?? archetypeID;
			OpenPriorityProducts = attributes.GetAttribute(HydraAttributes.OpenProductsInstead).Value;
		}
	}
}

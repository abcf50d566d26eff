/*
 * Maps product types to store categories, and builds one set filter per distinct card set found
 * among all archetypes.
 */
using cardinal.filters;
using System.Collections.Generic;
using solnerex.core.archetypes;
using hydra.enums;

namespace cardinal.store
{
	public static class StoreUtils
	{
		/// <summary>
		/// Bundles and Packs both map to Packs; any unlisted type maps to None.
		/// </summary>
		public static StoreCategory GetStoreCategory(this ProductTypes type)
		{
			switch (type)
			{
				case ProductTypes.Bundles:
				case ProductTypes.Packs:
					return StoreCategory.Packs;
				case ProductTypes.TournamentEntry:
					return StoreCategory.Tickets;
				default:
					return StoreCategory.None;
			}
		}

		public static SetFilter[] GetSetFilters()
		{
			// The HashSet drops duplicate set IDs, so output order follows its enumeration rather
			// than archetype order.
			HashSet<int> setIds = new HashSet<int>();

			foreach (KeyValuePair<ArchetypeID, ArchetypeComponent> kvp in Archetypes.Find().All)
			{
				HydraCardSetData data;
				if (kvp.Value.TryGetOne(out data))
				{
					if (data.CardSet.HasValue)
					{
						setIds.Add(data.CardSet.Value);
					}
				}
			}

			List<SetFilter> filters = new List<SetFilter>(setIds.Count);
			foreach (int setId in setIds)
			{
				filters.Add(new SetFilter(setId));
			}
			return filters.ToArray();
		}
	}
}

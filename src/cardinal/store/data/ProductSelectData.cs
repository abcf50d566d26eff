/*
 * Adds a card-set filter to a select-one list of store items. The constructor gathers the items'
 * distinct card-set IDs into Sets. SelectedSetIndex picks one of them, which rebuilds FilteredList
 * and marks the data dirty.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using cardinal.src.data;
using cardinal.src.store.data;

namespace cardinal.store.data
{
	/// <summary>
	/// Data specific to the store's PackDetail component.
	/// Provides access to the currently selected pack with index.
	/// </summary>
	public class ProductSelectData : SelectOneFromList<PrefabDataComponent<SelectableListItem>>
	{
		private readonly List<PrefabDataComponent<SelectableListItem>> filteredList;

		public readonly ReadOnlyCollection<PrefabDataComponent<SelectableListItem>> FilteredList;
		public readonly ReadOnlyCollection<int> Sets;

		private int? selectedSetIndex;

		public int? SelectedSetIndex
		{
			get
			{
				return selectedSetIndex;
			}
			set
			{
				if (selectedSetIndex != value)
				{
					if (value != null && (value < 0 || value >= Sets.Count))
					{
						throw new System.ArgumentOutOfRangeException("Selected Index outside of Array");
					}
					selectedSetIndex = value;
					updateFiltered();
					markDirty();
				}
			}
		}

		public ProductSelectData(IEnumerable<PrefabDataComponent<SelectableListItem>> items, bool sortBySet = true) : base(items)
		{
			filteredList = new List<PrefabDataComponent<SelectableListItem>>();
			// The read-only wrapper is a view over filteredList, so changes made by updateFiltered
			// show through FilteredList.
			FilteredList = filteredList.AsReadOnly();

			if (sortBySet)
			{
				// Every item must be a StoreItemPrefabDataComponent, or the cast throws. Example:
				// items in sets 1, 1, 2, 3 give [3, 2, 1], so index 0 selects set 3.
				Sets = List
				.Select(x => ((StoreItemPrefabDataComponent)x).Product.GetOne<HydraCardSetData>())
				.Where(x => x != null && x.CardSet != null)
				.Select(x => (int)x.CardSet)
				.Distinct()
				.Reverse()
				.ToList()
				.AsReadOnly();

				if (Sets.Count > 0)
				{
					// Set on the field directly, which skips the setter's range check and
					// markDirty.
					selectedSetIndex = 0;
				}
			}
			else
			{
				// With no sets, only null passes the setter's range check.
				Sets = new ReadOnlyCollection<int>(new int[0]);
			}

			updateFiltered();
		}

		private void updateFiltered()
		{
			filteredList.Clear();
			filteredList.AddRange(List.Where(filterBySet));
		}

		/// <summary>
		/// Once a set is selected, an item lacking HydraCardSetData does not match the filter.
		/// </summary>
		private bool filterBySet(PrefabDataComponent<SelectableListItem> item)
		{
			// Checking Sets.Count and null first keeps the index lookup in range.
			return Sets.Count == 0
				|| SelectedSetIndex == null 
				|| Sets[(int)SelectedSetIndex] == ((StoreItemPrefabDataComponent)item).Product.GetOne<HydraCardSetData>()?.CardSet;
		}

		/// <summary>
		/// The position is in the full List, not in FilteredList.
		/// </summary>
		public int GetIndex(PrefabDataComponent<SelectableListItem> item)
		{
			return List.IndexOf(item);
		}
	}
}

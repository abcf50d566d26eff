/*
 * A read-only list of data components with at most one selected item, tracked by a nullable index.
 * The items are copied into a new list at construction. Setting SelectedIndex rejects values
 * outside 0 to Count - 1 and marks the component dirty only when the value changes. A null index
 * clears the selection, so Selected returns null.
 */
using System;
using System.Collections.Generic;
using solnerex.core.data.composition;

namespace cardinal.src.data
{
	public class SelectOneFromList<T> : ListLookup<T> where T : DataComponent
	{
		readonly System.Collections.ObjectModel.ReadOnlyCollection<T> internalList;
		int? selectedIndex;

		public SelectOneFromList(IEnumerable<T> items)
		{
			internalList = new System.Collections.ObjectModel.ReadOnlyCollection<T>(new List<T>(items));
		}

		protected override IList<T> list { get { return internalList; } }

		public T Selected
		{
			get { if (!selectedIndex.HasValue)return null; else return List[selectedIndex.Value]; }
		}
		public int? SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				if (selectedIndex != value)
				{
					if (value.HasValue)
					{
						if (value.Value < 0 || value.Value >= List.Count)
						{
							throw new IndexOutOfRangeException();
						}
					}
					selectedIndex = value;
					markDirty();
				}
			}
		}
	}
}

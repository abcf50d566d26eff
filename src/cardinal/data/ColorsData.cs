/*
 * Presents colors as a read-only collection backed by a versioned set that subclasses fill in
 * updateColors. Most reads call updateColors first so the set is current, and enumeration yields
 * the colors in sorted order. The collection's add, clear and remove members throw
 * NotSupportedException.
 */
using solnerex.core.data.composition;

using hydra.enums;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace cardinal.data
{
	public abstract class ColorsData : VersionedDataComponent, ICollection<Colors>
	{
		protected readonly VersionedSet<Colors> colors;
		protected abstract void updateColors();
		protected ColorsData()
		{
			colors = new VersionedSet<Colors>(ColorComparer.Default);
		}

		public bool Contains(Colors color)
		{
			updateColors();
			return colors.Contains(color);
		}

		public int Count
		{
			get
			{
				updateColors();
				return colors.Count;
			}
		}

		public Colors this[int index]
		{
			get
			{
				// ElementAt walks the sorted enumeration, so index 0 is the first color in sorted
				// order and each lookup scans from the start.
				return this.ElementAt(index);
			}
		}

		public bool AnyMatch(Func<Colors, bool> predicate)
		{
			foreach(Colors colors in this.colors)
			{
				if(predicate(colors))
				{
					return true;
				}
			}
			return false;
		}

		public bool AllMatch(Func<Colors, bool> predicate)
		{
			foreach(Colors colors in this.colors)
			{
				if(!predicate(colors))
				{
					return false;
				}
			}
			return true;
		}

		public bool IsNeutral
		{
			get
			{
				updateColors();
				// No colors, or Neutral alone, counts as neutral; Neutral together with any other
				// color does not.
				return colors.Count == 0 || (colors.Count == 1 && colors.Contains(Colors.Neutral));
			}
		}

		public IEnumerator<Colors> GetEnumerator()
		{
			updateColors();
			return colors.Sorted().GetEnumerator();
		}

		public override ulong Version
		{
			get
			{
				updateColors();
				return base.Version + colors.Version;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		bool ICollection<Colors>.IsReadOnly
		{
			get
			{
				return true;
			}
		}

		void ICollection<Colors>.Add(Colors item)
		{
			throw new NotSupportedException();
		}

		void ICollection<Colors>.Clear()
		{
			throw new NotSupportedException();
		}

		void ICollection<Colors>.CopyTo(Colors[] array, int arrayIndex)
		{
			// Fails before writing anything if the space from arrayIndex onward is too small. For
			// example, 3 colors at index 2 need an array of at least 5.
			if(array.Length - arrayIndex < colors.Count)
			{
				throw new ArgumentOutOfRangeException();
			}
			for(int i = arrayIndex; i < colors.Count + arrayIndex; i++)
			{
				array[i] = this[i - arrayIndex];
			}
		}

		bool ICollection<Colors>.Remove(Colors item)
		{
			throw new NotSupportedException();
		}
	}
}

/*
 * Enumerating yields the current Bounds of one MonoBounds once per list item; the count is read
 * when enumeration starts, and Bounds is read at each step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core.ui.moz;

namespace cardinal.src.ui
{
	public class ListBoundsEnumerable : IEnumerable<Bounds>
	{
		readonly MonoBounds bounds;
		readonly IList items;

		public ListBoundsEnumerable(MonoBounds bounds, IList items) {
			this.bounds = bounds;
			this.items = items;
		}

		public IEnumerator<Bounds> GetEnumerator() {
			int count = items.Count;
			for(int i = 0; i < count; i++) {
				yield return bounds.Bounds;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}

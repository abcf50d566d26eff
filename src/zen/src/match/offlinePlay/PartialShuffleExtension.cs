/*
 * Partly shuffles an ordered sequence: each index gets noise within ±size×percent and items
 * re-sort, so with 20 items at 0.1 each moves about two places.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace zen.src.match.offlinePlay
{
	static class PartialShuffleExtension
	{
		public static IEnumerable<T> PartialShuffle<T>(this IOrderedEnumerable<T> list, float percent)
		{
			int i = 0;
			int size = list.Count();
			return list.Select(a => new KeyValuePair<T, float>(a, (i++) + Random.Range(-size*percent, size*percent)))
				.OrderBy(a => a.Value)
				.Select(a => a.Key);
		}
	}
}

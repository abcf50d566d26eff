/*
 * Filters a sequence into a new array holding, in their original order, the items a predicate
 * accepts; lists go to an indexed loop, other sequences through their enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public static class EnumerationUtil {
	public static T[] Subset<T>(this IEnumerable<T> collection, Predicate<T> predicate) {
		if(collection is IList<T>)
			return (collection as IList<T>).Subset(predicate);

		List<T> list = new List<T>();
		IEnumerator<T> enums = collection.GetEnumerator();
		while(enums.MoveNext()) {
			if(predicate(enums.Current))
				list.Add(enums.Current);
		}
		return list.ToArray();
	}

	public static T[] Subset<T>(this IList<T> list, Predicate<T> predicate) {
		List<T> subset = new List<T>();
		for(int i = 0; i < list.Count; ++i) {
			if(predicate(list[i]))
				subset.Add(list[i]);
		}
		return subset.ToArray();
	}
}

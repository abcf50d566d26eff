/*
 * Keeps a two-way map between values and the strings shown for them in a popup menu, and falls
 * back to a default value in both directions. The constructor fills both maps and the ordered
 * Strings list. If the given values lack the default, the constructor appends it at the end with a
 * warning, so the default always has an entry for the lookups to fall back on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

public class PopupMenuTranslator<T>
{
	private readonly Dictionary<T, string> valueToString;
	private readonly Dictionary<string, T> stringToValue;
	private readonly T defaultValue;
	public readonly ReadOnlyCollection<string> Strings;
	
	public PopupMenuTranslator(IEnumerable<T> values, Func<T, string> toString, IEqualityComparer<T> compare, T defaultValue)
	{
		this.defaultValue = defaultValue;
		valueToString = new Dictionary<T, string>(compare);
		stringToValue = new Dictionary<string, T>();
		var stringList = new List<string>();
		
		var foundDefault = false;
		foreach (var value in values)
		{
			var s = toString(value);
			// Dictionary.Add throws if two values are equal under compare or if two values map to
			// the same string.
			valueToString.Add(value, s);
			stringToValue.Add(s, value);
			stringList.Add(s);
			if (defaultValue.Equals(value))
			{
				foundDefault = true;
			}
		}
		
		if (!foundDefault)
		{
			var s = toString(defaultValue);
			valueToString.Add(defaultValue, s);
			stringToValue.Add(s, defaultValue);
			stringList.Add(s);
			Debug.LogWarning("Default value not found: " + s);
		}
		
		Strings = new ReadOnlyCollection<string>(stringList);
	}

	public string ValueToString(T value)
	{
		string returnValue;
		if (!valueToString.TryGetValue(value, out returnValue))
		{
			returnValue = valueToString[defaultValue];
		}

		return returnValue;
	}
	
	public T StringToValue(string s)
	{
		T returnValue;
		if (!stringToValue.TryGetValue(s, out returnValue))
		{
			returnValue = defaultValue;
		}

		return returnValue;
	}
}

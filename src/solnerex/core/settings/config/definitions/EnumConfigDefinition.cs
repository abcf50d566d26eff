/*
 * Config entry holding an enum value, compared with the default equality comparer. The stored text
 * is parsed by member name or number; unparseable text yields default(T) and false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace solnerex.core.settings.config.definitions
{
	public class EnumConfigDefinition<T> : ConfigDefinition<T> where T:struct
	{
		public EnumConfigDefinition(string key, T defaultVal) : base(key, defaultVal, null)
		{}
		
		protected override ConfigSetting<T> createSetting()
		{
			return new ConfigSetting<T>(Key, Default, load, EqualityComparer<T>.Default);
		}
		
		protected override bool convert(string stored, out T value)
		{
			try
			{
				value = (T) Enum.Parse(typeof(T), stored);
				return true;
			}
			catch
			{
				value = default(T);
				return false;
			}
		}
	}
}

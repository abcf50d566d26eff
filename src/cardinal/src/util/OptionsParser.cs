/*
 * Reads typed values out of a string-to-string options map. Each getter returns the caller's
 * default when the key is missing or its text doesn't parse.
 */
using System;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.ids;
using solnerex.core.util;
using solnerex.core.wargServer;


namespace cardinal.src.util
{
	public static class OptionsParser
	{
		public static string GetString(IDictionary<string, string> options, string key, string defaultValue)
		{
			return options.ContainsKey(key) ? options[key] : defaultValue;
		}

		public static bool GetBool(IDictionary<string, string> options, string key, bool defaultValue)
		{
			bool result;
			// bool.TryParse accepts "true" or "false" in any letter case; "1" or "yes" falls back
			// to the default.
			return !options.ContainsKey(key) || !bool.TryParse(options[key], out result) ? defaultValue : result;
		}
		public static uint GetUInt(IDictionary<string, string> options, string key, uint defaultValue)
		{
			uint val;
			// Negative text such as "-1" fails uint parsing and returns the default.
			if (!options.ContainsKey(key) || !uint.TryParse(options[key], out val))
			{
				return defaultValue;
			}
			return val;
		}

		public static T ParseTUID<T>(IDictionary<string, string> options, string key, T defaultValue)
			where T : TypedID<T>
		{
			if (options.ContainsKey(key))
			{
				object id;
				if (options[key].TryConvertTo(typeof(T), out id))
				{
					// A converted value that isn't a T also yields the default.
					return id as T ?? defaultValue;
				}
			}
			return defaultValue;
		}

		public static U ParseFromTUID<T, U>(IDictionary<string, string> options, string key, IDictionary<T, U> lookup, U defaultValue)
			where T : TypedID<T>
		{
			// Passing null as the default lets a missing or unparsable key be told apart from a
			// real ID before the lookup.
			T tuid = ParseTUID(options, key, (T)null);
			U val;
			if (tuid == null || !lookup.TryGetValue(tuid, out val))
			{
				return defaultValue;
			}
			return val;
		}

		public static T GetEnum<T>(IDictionary<string, string> options, string key, T defaultValue)
			where T : struct
		{
			T val;
			if (!options.ContainsKey(key) || !EnumUtil.TryParse(options[key], out val))
			{
				return defaultValue;
			}
			return val;
		}

		public static WargTime? GetExpiry(IDictionary<string, string> options, string key, WargTime? defaultValue)
		{
			long millis;
			if (options.ContainsKey(key) && long.TryParse(options[key], out millis))
			{
				return WargTime.FromMilliseconds(millis);
			}
			return defaultValue;
		}

		public static TimeSpan? GetTimeSpanFromMilliseconds(IDictionary<string, string> options, string key, TimeSpan? defaultValue)
		{
			long millis;
			if (options.ContainsKey(key) && long.TryParse(options[key], out millis))
			{
				// "1500" gives a 1.5-second TimeSpan, while non-integer text such as "1.5" returns
				// the default.
				return TimeSpan.FromMilliseconds(millis);
			}
			return defaultValue;
		}
	}
}

using System;
using JsonFx.Serialization;
using core.data.JSON;
using solnerex.core.data.JSON;

namespace solnerex.core.platform.json
{
	/// <summary>
	/// JSON of the platform's web requests and socket messages. Unlike JSON.Deserialize, reading
	/// text that is not JSON throws.
	/// </summary>
	public static class JsonHelper
	{
		private static readonly SolnerexJsonReader reader = new SolnerexJsonReader(new DataReaderSettings(new SolnerexJsonResolverStrategy()));

		public static string Serialize(object value)
		{
			return JSON.ToJSON(value, false);
		}

		/// <summary>
		/// The body of a request to the platform's web API.
		/// </summary>
		public static string SerializeApi(object value)
		{
			return JSON.ToJSON(value, false);
		}

		public static T Deserialize<T>(string json)
		{
			return (T)Deserialize(json, typeof(T));
		}

		public static object Deserialize(string json, Type type)
		{
			return reader.Read(json, type);
		}
	}
}

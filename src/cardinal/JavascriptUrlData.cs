/*
 * Holds one URL deserialized from the JSON field named url.
 */
using solnerex.core;
using UnityEngine;
using JsonFx.Json;

namespace cardinal
{
	public class JavascriptURLData
	{
		[JsonName("url")]
		public string Url;
	}
}

/*
 * JSON record of a currency, identified by an integer name, and its value.
 */
using JsonFx.Json;

namespace solnerex.core.commerce {
public class SerializableCurrency {
	[JsonName("name")]
	public int Name;
	[JsonName("value")]
	public int Value;
}
}

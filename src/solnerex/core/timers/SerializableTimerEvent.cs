using JsonFx.Json;

namespace solnerex.core.timers
{
	/// <summary>
	/// Serializable representation of timer information for exchange with network/ai partitions
	/// </summary>
	public class SerializableTimerEvent
	{
		/// <summary>
		/// The lowercase names do not affect the JSON keys, which come from the attributes.
		/// </summary>
		[JsonName("remainingTime")]
		public long remainingTime;
		
		[JsonName("name")]
		public string name;
	}
}

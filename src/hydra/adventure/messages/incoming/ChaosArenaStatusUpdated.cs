using core.data.JSON;
using hydra.enums;
using JsonFx.Json;

namespace hydra.adventure.messages.incoming
{
	/// <summary>
	/// The chaos arena's status, the answer to RequestChaosArenaStatus: whether it shows, whether
	/// it takes entries, and when entries and play end (server milliseconds; null when not set).
	/// </summary>
	[SolnerexJsonMessage(false)]
	public class ChaosArenaStatusUpdated : NetworkMessageEvent
	{
		[JsonName("status")]
		public ChaosArenaStatus Status;

		[JsonName("entryEndsAt")]
		public long? EntryEndsAt;

		[JsonName("playEndsAt")]
		public long? PlayEndsAt;
	}
}

/*
 * JSON description of a locked story node: why it is locked, an optional release time in
 * milliseconds, and prerequisites text.
 */
using JsonFx.Json;
using solnerex.core.localization;

namespace cardinal.src.stories.data
{
	public class StoryNodeLockReason
	{
		[JsonName("reason")]
		public LockReason Reason;
		[JsonName("releaseTime")]
		public long? ReleaseTimeMillis;
		[JsonName("prerequisites")]
		public LocalizableText Prerequisites;

		public enum LockReason
		{
			NotPurchased,
			NotReleased,
			NotProgressed,
		}
	}
}

/*
 * Defines the contract for explaining why a story item is locked: three separate reasons, a
 * combined Locked flag, the time left until release, the text of a progression prerequisite, and a
 * Version that lets callers detect changes.
 */
using System;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.localization;

namespace cardinal.src.stories.data 
{
	public abstract class LockReasonData : DataComponent, IVersionedModel
	{
		public abstract Boolean NotProgressed { get; }
		public abstract Boolean NotPurchased { get; }
		public abstract Boolean NotReleased { get; }
		public abstract Boolean Locked { get; }
		public abstract TimeSpan TimeUntilRelease { get; }
		public abstract LocalizedString ProgressionPrerequisite { get; }

		public abstract ulong Version { get; }
	}
}

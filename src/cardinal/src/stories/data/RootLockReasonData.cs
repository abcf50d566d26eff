/*
 * Exposes a story root's lock reasons by forwarding each one to its landing node's LockReasonData.
 * While the root has no landing node, every flag is false, the wait is zero and the prerequisite
 * is null.
 */
using System;
using solnerex.core.localization;

namespace cardinal.src.stories.data 
{
	/// <summary>
	/// A story's lock reasons: those of its landing node; nothing is locked until the story's
	/// status has come.
	/// </summary>
	public class RootLockReasonData : LockReasonData
	{
		private readonly StoryRootComponent root;
		private readonly Stories stories;

		public RootLockReasonData(StoryRootComponent root, Stories stories)
		{
			this.root = root;
			this.stories = stories;
		}

		private LockReasonData landing
		{
			// Looked up on every read, so a landing node set later is picked up without rebuilding
			// this object.
			get { return root.LandingNode == null ? null : root.LandingNode.GetOne<LockReasonData>(); }
		}

		public override Boolean NotProgressed
		{
			get { return landing != null && landing.NotProgressed; }
		}

		public override Boolean NotPurchased
		{
			get { return landing != null && landing.NotPurchased; }
		}

		public override Boolean NotReleased
		{
			get { return landing != null && landing.NotReleased; }
		}

		public override Boolean Locked
		{
			get { return landing != null && landing.Locked; }
		}

		public override TimeSpan TimeUntilRelease
		{
			get { return landing == null ? TimeSpan.Zero : landing.TimeUntilRelease; }
		}

		public override LocalizedString ProgressionPrerequisite
		{
			get { return landing == null ? null : landing.ProgressionPrerequisite; }
		}

		public override ulong Version
		{
			// A change to the stories collection or to the root raises this sum, and the root's
			// version already includes its landing node's version.
			get { return stories.Version + root.Version; }
		}
	}
}

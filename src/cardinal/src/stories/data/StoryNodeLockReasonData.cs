/*
 * Works out why a story node is locked from its StoryLockReasons attribute. Each public getter
 * first calls updateReasons, which rebuilds the cached flags only when Version has changed since
 * the last rebuild. When a not-released reason is found, a CountdownTimerData for the release time
 * is added to the owning composition, no more than once.
 */
using System;
using System.Collections.Generic;
using cardinal.src.data;
using cardinal.src.stories.messages;
using solnerex.core;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.session;
using solnerex.core.wargServer;
using hydra.attributes;
using UnityEngine;

namespace cardinal.src.stories.data {
public class StoryNodeLockReasonData : LockReasonData
	{
		private Boolean notProgressed;
		private Boolean notPurchased;
		private Boolean notReleased;
		private WargTime? timeOfRelease;
		private LocalizedString progressionPrerequisite;
		private SessionProvider session;
		private readonly ReadOnlyAttribute<List<StoryNodeLockReason>> reasons;
		private readonly StoryNodeComponent storyNode;
		/// <summary>
		/// Holds the Version value from the last rebuild; updateReasons compares against it to
		/// decide whether to rebuild.
		/// </summary>
		private ulong cachedReasons;
		/// <summary>
		/// Ensures that only one countdown timer is ever added.
		/// </summary>
		private bool attachedCountdown;


		public StoryNodeLockReasonData(StoryNodeComponent storyNode)
		{
			// The session is kept for the server-time calls in TimeUntilRelease.
			Finder.FindOrThrow (out session);
			this.storyNode = storyNode;

			reasons = storyNode.GetAttribute<List<StoryNodeLockReason>> (HydraAttributes.StoryLockReasons);
			// If this runs before the data is attached to a composition, the attachCountdown call
			// does nothing; the attaching override tries again later.
			updateReasons ();
		}

		public override Boolean NotProgressed
		{
			get
			{
				updateReasons ();
				return notProgressed;
			}
		}

		public override Boolean NotPurchased
		{
			get
			{
				updateReasons ();
				return notPurchased;
			}
		}

		public override Boolean NotReleased
		{
			get
			{
				updateReasons ();
				return notReleased;
			}
		}

		public override bool Locked
		{
			get
			{
				updateReasons ();
				// True when at least one of the three reasons is set.
				return notReleased || notProgressed || notPurchased;
			}
		}

		public override TimeSpan TimeUntilRelease
		{
			get
			{
				updateReasons ();
				// Gives zero when no release time has been recorded.
				if (timeOfRelease == null)
				{
					return TimeSpan.Zero;
				}
				return timeOfRelease.Value - session.Session.ServerTimeNow ();
			}
		}

		public override LocalizedString ProgressionPrerequisite
		{
			get
			{
				updateReasons ();
				return progressionPrerequisite;
			}
		}

		protected override void attaching (DataComposition composition)
		{
			base.attaching (composition);
			attachCountdown ();
		}

		private void updateReasons ()
		{
			if (cachedReasons != Version)
			{
				cachedReasons = Version;
				// Only the three flags are cleared in this branch; timeOfRelease and
				// progressionPrerequisite keep whatever values were last set.
				if (storyNode.State != State.Locked || reasons.Value == null)
				{
				notProgressed = false;
				notPurchased = false;
				notReleased = false;
				}
				else
				{
					foreach (var reason in reasons.Value)
					{
						if (reason.Reason == StoryNodeLockReason.LockReason.NotProgressed)
						{
							notProgressed = true;
							// When the list holds several not-progressed reasons, the
							// prerequisites of the last one are kept.
							progressionPrerequisite = reason.Prerequisites;
						}
						else if (reason.Reason == StoryNodeLockReason.LockReason.NotPurchased)
						{
							notPurchased = true;
						}
						else if (reason.Reason == StoryNodeLockReason.LockReason.NotReleased)
						{
							notReleased = true;
							//if the release time is null, it is delayed until startup, which is released after wargvalidate
							//set to an arbitrary lengths of time that is effectively "indefinitely"
							if (reason.ReleaseTimeMillis.HasValue)
							{
								timeOfRelease = WargTime.FromMilliseconds (reason.ReleaseTimeMillis.Value);
							}
							else
							{
								timeOfRelease = WargTime.FromMilliseconds (long.MaxValue);
							}
							// Covers reasons that first appear after attaching; because of the
							// guard, a later change to the release time does not replace a timer
							// that was already added.
							attachCountdown ();
						}
					}
				}
			}
		}

		private void attachCountdown ()
		{
			// Needs a composition, a known release time and no timer added yet.
			if (Composition != null && timeOfRelease != null && !attachedCountdown)
			{
				Composition.Add (new CountdownTimerData (timeOfRelease.Value));
				attachedCountdown = true;
			}
		}

		public override ulong Version
		{
			// The sum changes whenever the node or the reasons attribute changes, which triggers a
			// rebuild.
			get { return storyNode.Version + reasons.Version; }
		}

		public override string ToString ()
		{
			// Example output: base text followed by " - Locked", a new line and a tab, then "Not
			// Purchased".
			string result = " - " + (Locked ? "Locked" : "Unlocked");
			if (NotProgressed)
			{
				result += Environment.NewLine + "\tNot Progressed";
			}
			if (NotPurchased)
			{
				result += Environment.NewLine + "\tNot Purchased";
			}
			if (NotReleased)
			{
				result += Environment.NewLine + "\tNot Released";
			}
			result = base.ToString () + result;
			return result;
		}
	}
}

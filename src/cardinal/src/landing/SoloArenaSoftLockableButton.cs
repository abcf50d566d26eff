/*
 * Solo arena landing button that, when the "BetaDraftPvE" bulwark gate is closed and the status is
 * not Bulwarked, shows an unlocked solo arena as Locked unless a quest is in progress or versus
 * arena is still locked.
 */
using UnityEngine;
using solnerex.core;
using cardinal.adventure;

namespace cardinal.src.landing
{
	public class SoloArenaSoftLockableButton : LockableFeatureButton
	{
		private bool soloArenaInProgress;
		private bool softLocked;

		protected override void start() {
			AdventureProvider currenQuest;
			Finder.TryFind<AdventureProvider> (out currenQuest);
			soloArenaInProgress = currenQuest != null && currenQuest.Quest.State != AdventureModel.States.NONE;
		}

		protected override Status setStatusFromSoftLock(Status status) {
			// Example: gate closed, solo unlocked, no quest, versus unlocked gives Locked; an
			// active quest gives Available.
			softLocked = status != Status.Bulwarked && bulwark.GetStatus ("BetaDraftPvE").Open == false;
			if (softLocked) {
				if (!(locks.ArenaSoloLocked)) {
					status = !soloArenaInProgress && locks.ArenaVersusLocked == false 
						? Status.Locked
						: Status.Available;
				}
			} 
			return status;
		}
	}
}

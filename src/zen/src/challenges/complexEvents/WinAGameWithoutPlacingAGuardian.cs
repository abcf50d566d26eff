/*
 * Sets a flag on any guardian move by the player, and on a won GameFinished event fires only if no
 * such move was seen.
 */
using System.Runtime.CompilerServices;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.complexEvents
{
	public class WinAGameWithoutPlacingAGuardian : OfflineChallenges.ComplexEvent
	{
		public WinAGameWithoutPlacingAGuardian (int id) : base(id)
		{
		}

        [UnityEngine.SerializeField]
        private bool placedGuardian = false;

        public override void Process(OfflineChallenges.Event evt)
        {
            YourGuardianMoved guardianEvt = evt as YourGuardianMoved;
            if (guardianEvt != null) {
                placedGuardian = true;
            }

            GameFinished finishedEvt = evt as GameFinished;
            if (finishedEvt != null && finishedEvt.youWon && !placedGuardian) {
                Fire();
            }
        }
    }
}

/*
 * Watches petal plays and, on a won GameFinished event, fires only if no play with numberOfPetals
 * 0 came first, because such a play sets playedWildflower.
 */
using System.Runtime.CompilerServices;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.complexEvents
{
	public class WinAGameWithoutPlayingAnyWildflowerCards : OfflineChallenges.ComplexEvent
	{
		public WinAGameWithoutPlayingAnyWildflowerCards (int id) : base(id)
		{
		}

        [UnityEngine.SerializeField]
        private bool playedWildflower = false;

        public override void Process(OfflineChallenges.Event evt)
        {
            YouPlayedPetal playedEvt = evt as YouPlayedPetal;
            if (playedEvt != null && playedEvt.numberOfPetals == 0) {
                playedWildflower = true;
            }

            GameFinished finishedEvt = evt as GameFinished;
            if (finishedEvt != null && finishedEvt.youWon && !playedWildflower) {
                Fire();
            }
        }
    }
}

/*
 * Tallies petal plays per flower type during a turn and fires once as soon as two different types
 * each have at least one play. TurnEnded clears the tallies.
 */
using System;
using System.Linq;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.complexEvents
{
	public class PlayPetalCardsToTwoDifferentFlowersInASingleTurn : OfflineChallenges.ComplexEvent
	{
        public PlayPetalCardsToTwoDifferentFlowersInASingleTurn(int id) : base (id) { }

        [UnityEngine.SerializeField]
        private int[] played = new int[8];

        [UnityEngine.SerializeField]
        private bool fired = false;

        public override void Process(OfflineChallenges.Event evt)
        {
            if (!fired)
            {
                YouPlayedPetal petalEvent = evt as YouPlayedPetal;
                if (petalEvent != null)
                {
                    played[petalEvent.numberOfPetals] ++;
                    // Plays to 3 and then 3 leave one nonzero slot; a following play to 5 makes
                    // two and fires.
                    if (played.Count(count => count > 0) >= 2)
                    {
                        Fire();
                        fired = true;
                    }
                }
            }

            TurnEnded endedEvt = evt as TurnEnded;
            if (endedEvt != null)
            {
                played = new int[8];
                fired = false;
            }
        }
    }
}

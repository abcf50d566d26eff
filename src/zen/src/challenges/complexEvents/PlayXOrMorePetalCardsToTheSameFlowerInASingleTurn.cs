/*
 * Counts petal plays per flower type within one turn and fires once when any single type reaches
 * the configured number. TurnEnded resets the counts and the flag.
 */
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.complexEvents
{
	public class PlayXOrMorePetalCardsToTheSameFlowerInASingleTurn : OfflineChallenges.ComplexEvent
	{
        /// <summary>
        /// Threshold set by the constructor; not serialized.
        /// </summary>
        private int numberToPlay;

        public PlayXOrMorePetalCardsToTheSameFlowerInASingleTurn(int id, int numberToPlay) : base (id) 
        {
            this.numberToPlay = numberToPlay;
        }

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
                    played[petalEvent.numberOfPetals]++;
                    // Only the type just played is checked: with numberToPlay 3, plays to 4, 4, 6,
                    // 4 fire on the fourth play, when slot 4 reaches 3.
                    if (played[petalEvent.numberOfPetals] >= numberToPlay)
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

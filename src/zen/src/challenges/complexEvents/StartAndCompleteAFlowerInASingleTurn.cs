/*
 * Records the flower types the player starts this turn and fires once when a flower of a started
 * type is completed in the same turn. TurnEnded clears the record.
 */
using System.Runtime.CompilerServices;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.complexEvents
{
    public class StartAndCompleteAFlowerInASingleTurn : OfflineChallenges.ComplexEvent
    {
        public StartAndCompleteAFlowerInASingleTurn(int id) : base(id) { }

        [UnityEngine.SerializeField]
        private bool[] started = new bool[8];

        [UnityEngine.SerializeField]
        private bool fired = false;

        public override void Process(OfflineChallenges.Event evt)
        {
            if (!fired)
            {
                YouPlayedPetal petalEvent = evt as YouPlayedPetal;
                // Only the first petal on a flower marks it started; adding to an existing flower
                // does not.
                if (petalEvent != null && petalEvent.firstOnFlower)
                {
                    started[petalEvent.numberOfPetals] = true;
                }

                FlowerCompleted completedEvent = evt as FlowerCompleted;
                if (completedEvent != null && started[completedEvent.numberOfPetals])
                {
                    Fire();
                    fired = true;
                }
            }

            TurnEnded endedEvt = evt as TurnEnded;
            if (endedEvt != null)
            {
                started = new bool[8];
                fired = false;
            }
        }
    }
}

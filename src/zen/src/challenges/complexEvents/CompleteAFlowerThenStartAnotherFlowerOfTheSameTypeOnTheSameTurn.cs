/*
 * Tracks which flower types (indexed by petal count) were completed within one turn, and fires
 * once when the player then starts a new flower of a completed type. Each TurnEnded event clears
 * that record and rearms the check.
 */
using System.Runtime.CompilerServices;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.complexEvents
{
    public class CompleteAFlowerThenStartAnotherFlowerOfTheSameTypeOnTheSameTurn : OfflineChallenges.ComplexEvent
    {
        public CompleteAFlowerThenStartAnotherFlowerOfTheSameTypeOnTheSameTurn(int id) : base (id) { }

        [UnityEngine.SerializeField]
        private bool[] completedThisTurn = new bool[8];

        [UnityEngine.SerializeField]
        private bool fired = false;

        public override void Process(OfflineChallenges.Event evt)
        {
            if (!fired)
            {
                FlowerCompleted completedEvent = evt as FlowerCompleted;
                if (completedEvent != null) {
                    completedThisTurn[completedEvent.numberOfPetals] = true;
                }

                YouPlayedPetal petalEvent = evt as YouPlayedPetal;
                // A completion counts only if it arrived earlier in the same turn: FlowerCompleted
                // with 5, then YouPlayedPetal with 5 and firstOnFlower set, fires.
                if (petalEvent != null && petalEvent.firstOnFlower && completedThisTurn[petalEvent.numberOfPetals])
                {
                    Fire();
                    fired = true;
                }
            }

            TurnEnded endedEvt = evt as TurnEnded;
            if (endedEvt != null)
            {
                completedThisTurn = new bool[8];
                fired = false;
            }
        }
    }
}

/*
 * Remembers where the player's guardian last moved this turn and fires when the player completes
 * that flower, matching the move target against the completed flower's petal count. TurnEnded
 * resets both the target and the flag.
 */
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.complexEvents
{
	public class MoveAGuardianToAFlowerThenCompleteThatFlowerOnTheSameTurn : OfflineChallenges.ComplexEvent
	{
        public MoveAGuardianToAFlowerThenCompleteThatFlowerOnTheSameTurn(int id) : base (id) { }

        [UnityEngine.SerializeField]
        private int movedTo = -1;

        [UnityEngine.SerializeField]
        private bool fired = false;

        public override void Process(OfflineChallenges.Event evt)
        {
            if (!fired) {
                YourGuardianMoved moveEvent = evt as YourGuardianMoved;
                if (moveEvent != null) {
                    // A later move in the same turn replaces the earlier target.
                    movedTo = moveEvent.toFlower;
                }

                FlowerCompleted completedEvent = evt as FlowerCompleted;
                if (completedEvent != null && completedEvent.youCompleted && completedEvent.numberOfPetals == movedTo) {
                    Fire();
                }
            }

            TurnEnded endedEvt = evt as TurnEnded;
            if (endedEvt != null)
            {
                movedTo = -1;
                fired = false;
            }
        }
    }
}

/*
 * Counts the player's guardian moves in the current turn and fires once when the second move
 * arrives. A TurnEnded event zeroes the count and rearms the check.
 */
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.complexEvents
{
	public class MoveTwoGuardiansInASingleTurn : OfflineChallenges.ComplexEvent
	{
        public MoveTwoGuardiansInASingleTurn(int id) : base (id) {}

        [UnityEngine.SerializeField]
        private int moves = 0;

        [UnityEngine.SerializeField]
        private bool fired = false;

        public override void Process(OfflineChallenges.Event evt)
        {
            if (!fired) {
                YourGuardianMoved moveEvent = evt as YourGuardianMoved;
                if (moveEvent != null) {
                    moves++;
                    // Moves 1 and then 2 fire; a third move in the same turn is skipped because
                    // fired is set.
                    if (moves >= 2) {
                        Fire();
                        fired = true;
                    }
                }
            }

            // Any TurnEnded resets, whoever's turn it was.
            TurnEnded endedEvt = evt as TurnEnded;
            if (endedEvt != null)
            {
                moves = 0;
                fired = false;
            }
        }
    }
}

/*
 * Toggles two serialized objects so exactly one is active each time dirtyUpdate runs: player1 when
 * the model's ControlledByPlayer1 is true, player2 otherwise.
 */
using hydra.match;
using solnerex.core.match;
using UnityEngine;


namespace game.src.match.history {
    public class ControllingPlayerBorder : VersionedSubscriber<ControllingPlayerData>
    {
        [SerializeField]
        private GameObject player1;

        [SerializeField]
        private GameObject player2;

        protected override void dirtyUpdate()
        {
            var player1Controls = model.ControlledByPlayer1;

            player1.SetActive(player1Controls);
            player2.SetActive(!player1Controls);
        }
    }
}

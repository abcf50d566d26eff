/*
 * Versioned model that reports whether the disconnected player will lose, combining the player's
 * active flag, a lose-turn attribute and the playmat's round number.
 */
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.data;
using zen.data;

namespace cardinal.match.data {
    public class PlayerDisconnectData : solnerex.core.data.composition.DataComponent, IVersionedModel {
        private readonly PlayerIsActiveData player;
        private readonly HydraPlaymatData playmat;
        private readonly IAttribute<int?> loseTurn;

        public PlayerDisconnectData(PlayerIsActiveData player, HydraPlaymatData playmat, IAttribute<int?> loseTurn) {
            this.player = player;
            this.playmat = playmat;
            this.loseTurn = loseTurn;
        }

        public bool DisconnectedPlayerWillLose {
            // True only when the player is active and loseTurn is a positive value equal to the
            // current round, for example loseTurn 3 during round 3.
            get { return this.player.PlayerIsActive && this.loseTurn.Value != null && this.loseTurn.Value > 0 && this.loseTurn.Value == this.playmat.RoundNumber; }
        }

        public ulong Version {
            get { return this.playmat.Version + this.loseTurn.Version + this.player.Version; }
        }
    }
}

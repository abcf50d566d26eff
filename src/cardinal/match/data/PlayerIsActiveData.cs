/*
 * Versioned model that reports whether the entity it is attached to is controlled by the playmat's
 * active player.
 */
using solnerex.core.attributes;
using solnerex.core.match;
using solnerex.core.account;
using solnerex.core.ids;
using solnerex.core.data.composition;
using solnerex.core.data;

namespace cardinal.match.data {
    public class PlayerIsActiveData : solnerex.core.data.composition.DataComponent, IVersionedModel {
        private readonly PlaymatActivePlayer playmat;
        private EntityComponent entity;

        public PlayerIsActiveData(PlaymatActivePlayer playmat) {
            this.playmat = playmat;
        }

        protected override void attaching(DataComposition composition)
        {
            base.attaching (composition);
            // The entity is fetched from the composition on attach, so PlayerIsActive works only
            // after attaching.
            composition.GetOne(out entity);
        }

        public bool PlayerIsActive {
            get { return (TypedID<AccountID>) this.playmat.ActivePlayer == (TypedID<AccountID>) this.entity.GetOne<ControllingPlayerData>().ControllingPlayerID; }
        }


        /// <summary>
        /// Version follows the playmat alone; the controlling-player lookup contributes nothing to
        /// it.
        /// </summary>
        public ulong Version {
            get {
                return this.playmat.Version;
            }
        }
    }
}

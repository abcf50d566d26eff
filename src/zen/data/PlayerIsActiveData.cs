/*
 * Reports whether the entity this component is attached to is controlled by the playmat's active
 * player. The EntityComponent is fetched during attaching, so PlayerIsActive needs the component
 * to be attached first. Version simply passes through the playmat's version.
 */
using solnerex.core.data.composition;
using solnerex.core.match;
using zen.match;
using cardinal.match.data;

namespace zen.data
{
    public class PlayerIsActiveData : DataComponent, IVersionedModel
    {
        private readonly PlaymatActivePlayer playmat;
        private EntityComponent entity;

        public PlayerIsActiveData(PlaymatActivePlayer playmat)
        {
            this.playmat = playmat;
        }

        protected override void attaching(DataComposition composition)
        {
            base.attaching(composition);
            composition.GetOne<EntityComponent>(out entity);
        }

        public bool PlayerIsActive
        {
            get { return playmat.ActivePlayer == entity.GetOne<ControllingPlayerData>().ControllingPlayerID; }
        }

        public ulong Version
        {
            get { return playmat.Version; }
        }
    }
}

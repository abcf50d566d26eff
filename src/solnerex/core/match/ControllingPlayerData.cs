using solnerex.core.account;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.match.data;

namespace solnerex.core.match
{
    /// <summary>
    /// Which player controls an entity. The controlling player attribute names the player's
    /// entity; its owner is the controlling account, and player 1 is the match's first player.
    /// </summary>
    public class ControllingPlayerData : DataComponent, IVersionedModel
    {
        private readonly Entities entities;
        private readonly IAttribute<EntityID> controllingPlayer;

        public ControllingPlayerData(Entities entities, IAttribute<EntityID> controllingPlayer)
        {
            this.entities = entities;
            this.controllingPlayer = controllingPlayer;
        }

        public AccountID ControllingPlayerID
        {
            get { return entities[controllingPlayer.Value].OwningPlayerID; }
        }

        public bool ControlledByPlayer1
        {
            get { return ControllingPlayerID == entities.GetPlayerByIndex(0).OwningPlayerID; }
        }

        public ulong Version
        {
            get { return controllingPlayer.Version; }
        }
    }
}

/*
 * Gives read-only access to one player's entity components by forwarding each property to a
 * MutablePlayerEntities, and maps a PlayerPiles value to the matching component. Nothing is
 * copied, so values read here follow changes made to the source after construction.
 */
using System.Collections.Generic;
using cardinal.src.match;
using solnerex.core.match;

namespace hydra.match {
    public class PlayerEntities {
        private readonly MutablePlayerEntities source;
        /// <summary>
        /// Keeps the reference it is given; with a null source, reading any property throws.
        /// </summary>
        public PlayerEntities(MutablePlayerEntities src) {
            this.source = src;
        }

        public EntityComponent Deck { get { return source.Deck; } }
        public EntityComponent Discard { get { return source.Discard; } }
        public EntityComponent Hand { get { return source.Hand; } }
        public EntityComponent ReactionPile { get { return source.ReactionPile; } }
        public EntityComponent SpellArea { get { return source.SpellArea; } }
        public EntityComponent LeftSupportArea { get { return source.LeftSupportArea; } }
        public EntityComponent RightSupportArea { get { return source.RightSupportArea; } }
        public EntityComponent Lane1 { get { return source.Lane1; } }
        public EntityComponent Lane2 { get { return source.Lane2; } }
        public EntityComponent Player { get { return source.Player; } }
        public EntityComponent RemoveFromGamePile { get { return source.RemoveFromGamePile; } }
        /// <summary>
        /// Named SurgeStartPile here but forwards SurgeStart.
        /// </summary>
        public EntityComponent SurgeStartPile { get {return source.SurgeStart; } }
        public List<EntityComponent> Shields { get { return source.Shields; } }
        public EntityComponent Side { get { return source.Side; } }
        public EntityComponent CreatedCardArea {  get { return source.CreatedCardArea; } }

        /// <summary>
        /// Some enum names differ from the properties: Reactions gives ReactionPile, RemoveFromGame
        /// gives RemoveFromGamePile and CreatedCards gives CreatedCardArea. Shields and
        /// SurgeStartPile have no case. Any value without a case returns null, as does a mapped
        /// slot that was never set.
        /// </summary>
        public EntityComponent Get(PlayerPiles pile) {
            switch(pile) {
                case PlayerPiles.Deck:
                    return Deck;
                case PlayerPiles.Discard:
                    return Discard;
                case PlayerPiles.LeftSupportArea:
                    return LeftSupportArea;
                case PlayerPiles.RightSupportArea:
                    return RightSupportArea;
                case PlayerPiles.Hand:
                    return Hand;
                case PlayerPiles.Lane1:
                    return Lane1;
                case PlayerPiles.Lane2:
                    return Lane2;
                case PlayerPiles.Reactions:
                    return ReactionPile;
                case PlayerPiles.RemoveFromGame:
                    return RemoveFromGamePile;
                case PlayerPiles.SpellArea:
                    return SpellArea;
                case PlayerPiles.Side:
                    return Side;
                case PlayerPiles.CreatedCards:
                    return CreatedCardArea;
                default:
                    return null;
            }
        }
    }
}

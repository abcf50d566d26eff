/*
 * Settable slots for one player's entity components, one per pile or area plus a list of shields.
 * PlayerEntities wraps an instance read-only and reads it on every access, so later assignments
 * here show through.
 */
using System.Collections.Generic;
using solnerex.core.match;

namespace hydra.match {
    public class MutablePlayerEntities {
        public EntityComponent Deck { get; set; }
        public EntityComponent Discard { get; set; }
        public EntityComponent Hand { get; set; }
        public EntityComponent ReactionPile { get; set; }
        public EntityComponent SpellArea { get; set; }
        public EntityComponent LeftSupportArea { get; set; }
        public EntityComponent RightSupportArea { get; set; }
        public EntityComponent Lane1 { get; set; }
        public EntityComponent Lane2 { get; set; }
        public EntityComponent Side { get; set; }
        public EntityComponent Player { get; set; }
        public EntityComponent RemoveFromGamePile { get; set; }
        public EntityComponent ShieldsPile { get; set; }
        public EntityComponent SurgeStart { get; set; }
        public EntityComponent CreatedCardArea { get; set; }
        /// <summary>
        /// PlayerEntities hands out this same list, so its contents can still change through that
        /// view.
        /// </summary>
        public List<EntityComponent> Shields { get; set; }
    }
}

using solnerex.core.match;
using zen.match.data;

namespace zen.src.match.data {
    /// <summary>
    /// Resolves a pile of the playmat, owned by no player, by its name, which must be assigned
    /// before the entity is looked up.
    /// </summary>
    public class ZenPlaymatPileObject : ZenEntityObject {

        public string PileName = string.Empty;

        protected override EntityComponent getEntity() {
            return entities.GetPlaymatPile(PileName);
        }

    }
}

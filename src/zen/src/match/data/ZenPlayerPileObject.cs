/*
 * Resolves its entity as the pile named PileName owned by the player at PlayerIndex; until set,
 * these fields hold -1 and an empty name.
 */
using solnerex.core.ids;
using solnerex.core.account;
using solnerex.core.match;
using solnerex.core.platform;
using zen.match.data;

namespace zen.src.match.data {
    public class ZenPlayerPileObject : ZenEntityObject {

        public int PlayerIndex = -1;
        public string PileName = string.Empty;

        protected override EntityComponent getEntity() {
            return entities.GetPlayerPile(PlayerIndex, PileName);
        }

    }
}

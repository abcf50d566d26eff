/*
 * Picks the card back texture for an entity. It uses the colorless backer when the entity has no
 * owning player, and otherwise the backer indexed by the owner's player color.
 */
using UnityEngine;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement.configData;
using solnerex.core.rendererManagement;
using solnerex.core.match;
using solnerex.core.match.selection;
using solnerex.core.render;
using solnerex.core.data;
using src.match.renderManagement.flavoredRenderProvider;
using zen.data;

namespace zen.src.zen.match.renderer {
    public class CardBackRenderer : VersionedSubscriber<EntityComponent> {
        private MatchData matchData;
        
        [SerializeField]
        private Texture colorlessBacker = null;
        [SerializeField]
        private Texture[] backers = null;

        [SerializeField]
        private SafeMaterial material = null;

        protected override void start() {
            matchData = Finder.FindOrThrow<MatchData>();
            base.start();
        }

        protected override void dirtyUpdate() {
            if (Model.OwningPlayerID == null) {
                material.Material.mainTexture = colorlessBacker;
            } else {
                // backers must be ordered by the integer values of the player Color enum; a color
                // at or past the array length throws IndexOutOfRangeException.
                material.Material.mainTexture = backers[(int)matchData.Entities.PlayersByAccountID[Model.OwningPlayerID].GetOne<PlayerData>().Color];
            }
        }
    }
}

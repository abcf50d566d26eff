/*
 * Shows the player's remaining action points as pips: pip i is Visible while i is below
 * ActionPointsRemaining.
 */
using UnityEngine;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement.configData;
using solnerex.core.rendererManagement;
using solnerex.core.match;
using solnerex.core.match.selection;
using solnerex.core.data;
using src.match.renderManagement.flavoredRenderProvider;
using zen.data;
using zen.enums;

namespace zen.src.zen.match.renderer {
    public class ActionPointsRenderer : VersionedSubscriber<PlayerData> {

        [SerializeField]
        private Animator[] pips = null;
        
        protected override void dirtyUpdate() {
            // With 3 points and 5 pips, pips 0 to 2 show and pips 3 and 4 hide. Points beyond the
            // pip count show nothing more.
            for (int i = 0; i < pips.Length; i++) {
                pips[i].SetBool("Visible", i < Model.ActionPointsRemaining);
            }
        }
    }
}

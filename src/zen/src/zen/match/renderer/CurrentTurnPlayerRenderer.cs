/*
 * Copies the player model's CurrentTurn flag onto one animator's CurrentTurn bool on each dirty
 * update, so animation states follow whose turn it is.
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

namespace zen.src.zen.match.renderer {
    public class CurrentTurnPlayerRenderer : VersionedSubscriber<PlayerData> {

        /// <summary>
        /// Must be set in the inspector; left null, dirtyUpdate throws.
        /// </summary>
        [SerializeField]
        Animator animator = null;

        protected override void dirtyUpdate() {
            animator.SetBool("CurrentTurn", Model.CurrentTurn);
        }
    }
}

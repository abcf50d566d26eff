using UnityEngine;
using hydra.enums;

namespace cardinal.src.adventure.adventureMap
{
    /// <summary>
    /// PvP victory token for the arena that adds tooltips that give the user the information about the opponent defeated
    /// </summary>
    public class ArenaPvPVictoryToken : ArenaNodeBase 
    {
        // tooltip that tells you who you defeated at a given node
        [SerializeField] private solnerex.core.ui.ugui.tooltips.StringTooltipSource tooltip = null;
        // a collider to collect mouse events
        [SerializeField] private SphereCollider tooltipCollider;

        /// <summary>
        /// To be overridden by children to update art assets based on node state
        /// </summary>
        /// <param name="nodeModel">node model to update</param>
        /// <param name="animated">Should the node animate to it's new state</param>
        protected override void updateNode(AdventureNodeModel nodeModel, bool animated)
        {
            Debug.LogFormat(this, "[ARENA] updateNode({0} = {1}) {2}"
                , nodeModel.Index // {0}
                , nodeModel.State // {1}
                , animated ? "animated" : "instant" // {2}
            );
            
            // Only the Complete state is handled; any other state leaves the collider, tooltip and
            // opponent number as they were.
            if (nodeModel.State == AdventureNodeState.Complete)
            {
                // Make sure the collider is on
                tooltipCollider.enabled = true;
				tooltip.TooltipString = L.LT ("arena.victorytokendefeated.tooltip.label");
                // Set the dragon number to the appropriate index
                SetOpponentNumber(nodeModel.Index);
                // Animated updates run the state change; otherwise the defeated look is applied at
                // once with no transition.
                if (animated)
                {
                    beginStateChange();
                }
                else
                {
                    DefeatInstant();
                }
            }
        }

        /// <summary>
        /// Check to see if node is in victory (aka Complete) state
        /// </summary>
        public override bool IsVictory()
        {
            // Before any model is assigned, the token never counts as a victory.
            return model != null && model.State == AdventureNodeState.Complete;
        }

        /// <summary>
        /// Exit default implementation
        /// </summary>
        /// <param name="isMatch">Is this node part of an entering (&gt;0) or exiting (&lt;0) match? Zero means this node should treat all other nodes as exiting.</param>
        public override void FlyOut(bool isMatch)
        {
            // Flying out is just the base exit, with nothing added.
            base.Exit(isMatch);
        }

        public override string GetName()
        {
            // The number is read back from the animator's OpponentNum parameter, so it shows
            // whatever value the animator holds when called.
            return "PvP Victory Token " + animator.GetInteger("OpponentNum");
        }
    }
}

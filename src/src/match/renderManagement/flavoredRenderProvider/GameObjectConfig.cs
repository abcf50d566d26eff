/*
 * Links data to a rendered scene object: Configure takes the game object and animator from a
 * flavored renderer entry and marks it visible, Reset clears them and hides it, and Clone copies
 * all three values.
 */
namespace src.match.renderManagement.flavoredRenderProvider
{
    using solnerex.core.data.composition;
    using System.Diagnostics;
    using UnityEngine;

    public class GameObjectConfig : DataComponent
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool visible;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private GameObject gameObject;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Animator animator;

        public bool Visible
        {
            get => visible;
            private set => visible = value;
        }
        public GameObject GameObject
        {
            get => gameObject;
            private set => gameObject = value;
        }
        public Animator Animator
        {
            get => animator;
            private set => animator = value;
        }

        /// <summary>
        /// Visible becomes true even if the entry's game object is null.
        /// </summary>
        public void Configure(PrefabByFlavorRenderProviderRequester.FlavoredRendererEntry rendererEntry)
        {
            this.Visible = true;
            this.GameObject = rendererEntry.gameObject;
            this.Animator = rendererEntry.anim;
        }

        public void Reset()
        {
            // Matches a newly constructed instance, whose fields default to false and null.
            this.Visible = false;
            this.GameObject = null;
            this.Animator = null;
        }

        /// <summary>
        /// Copies references only, so the clone and the original share the same GameObject and
        /// Animator instances.
        /// </summary>
        public override DataComponent Clone()
        {
            var clone = new GameObjectConfig();
            clone.Visible = this.Visible;
            clone.GameObject = this.GameObject;
            clone.Animator = this.Animator;
            return clone;
        }
    }
}

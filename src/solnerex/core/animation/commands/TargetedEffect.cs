using System.Collections;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.prefabs;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using UnityEngine;

namespace solnerex.core.animation.commands{
    /// <summary>
    /// Projectile travelling from a source to a target.
    /// </summary>
    public abstract class TargetedEffect<TMetadataMatcher, TMetadata> : Command
        where TMetadataMatcher : IMetadataMatcher<TMetadata>
        where TMetadata : struct{

        private EntityID source;
        private EntityID target;

        /// <summary>
        /// Used to select data objects.
        /// </summary>
        protected TMetadataMatcher context;

        /// <summary>
        /// Supply contexts to the context matcher.
        /// </summary>
        /// <param name="context">Context matcher to apply contexts to.</param>
        protected abstract TMetadataMatcher ApplyContext(TMetadataMatcher context);

        /// <summary>
        /// Get which animator should be used.
        /// </summary>
        /// <returns></returns>
        protected abstract RenderAnimator GetAnimator();

        /// <summary>
        /// Get Entity by ID.
        /// </summary>
        /// <param name="entity">ID to find entity from.</param>
        /// <returns>The entity.</returns>
        protected abstract EntityComponent GetEntity(EntityID entity);

        /// <summary>
        /// Creates projectile that travels from a source to a target.
        /// </summary>
        public TargetedEffect(EntityID source, EntityID target, TMetadataMatcher context) {
            this.source = source;
            this.target = target;

            // ApplyContext is abstract and runs inside the base constructor, before the subclass
            // constructor body, so overrides must not depend on subclass fields.
            this.context = ApplyContext(context);
        }

        protected override IEnumerator execute() {
            var cards = Finder.FindOrThrow<RendererManager>().GetCards(int.MaxValue);
            var projectileSource = GetEntity(source);
            var projectileTarget = GetEntity(target);

            // Only the source needs a rendered card; the target is passed as data. With no card
            // for the source, nothing animates and the command ends right after logging.
            if (cards.ContainsKey(projectileSource)) {
                RenderAnimator animation = GetAnimator();

                animation.Initialize(new[] {cards[projectileSource].Transform},
                    new DataComposition[] {projectileTarget});

                // The command completes when the animation raises the "Unblock" signal, not when
                // the animation ends.
                yield return animation.GetComponentForced<AnimationSignal>().WaitForSignal("Unblock");
            }else{
                Debug.LogError("Trying to fire a projectile from nowhere.");
            }
        }
    }
}

/*
 * Offsets how a hand card is drawn while it is in a MoZ or targeting state, and eases it back when
 * the state returns to none. The owner runs it as a command, changes its state through SetState
 * and stops it with End. execute registers it as a render requester and creates a collider
 * instance for the card, then removes both once ended is set. Each render pass, UpdateCards
 * rewrites the card's transform, visibility and collider data based on the current flavor and the
 * time since the flavor last changed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core;
using solnerex.core.animation.paths;
using solnerex.core.data.composition;
using solnerex.core.commands;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;

namespace cardinal.src.match.moz {
    public class HandOffsetAnimation : Command, IRenderRequester {
        public enum Flavor {
            NONE,
            MoZ,
            Targeting,
        }

        readonly EntityComponent card;
        readonly SubscriptionProvider colliderPrefab;
        readonly IHandMozConfig config;

        /// <summary>
        /// Created from colliderPrefab when execute starts and destroyed when it ends; UpdateCards
        /// turns it on or off and places it at the card's transform.
        /// </summary>
        SubscriptionProvider colliderInstance;
        /// <summary>
        /// Recorded when a flavor other than NONE is entered. It is kept on the switch to NONE so
        /// the return can ease it out.
        /// </summary>
        Vector3 lastOffsetPosition;

        Flavor flavor;
        bool ended;

        /// <summary>
        /// NaN until the first flavor change; the NONE case treats NaN as no return in progress.
        /// </summary>
        float animStartedAt = float.NaN;

        public HandOffsetAnimation(IHandMozConfig config, EntityComponent card,
            SubscriptionProvider colliderPrefab) {
            this.config = config;
            this.card = card;
            this.colliderPrefab = colliderPrefab;
        }

        /// <summary>
        /// Calling again with the same flavor does nothing, so the timer and offset are not reset;
        /// the position is ignored when switching to NONE.
        /// </summary>
        public void SetState(Flavor flavor, Vector3 position) {
            if (this.flavor != flavor) {
                this.flavor = flavor;
                animStartedAt = Time.time;

                if (flavor != Flavor.NONE) {
                    lastOffsetPosition = position;
                }
            }
        }

        /// <summary>
        /// Only sets a flag; execute does the cleanup on its next frame.
        /// </summary>
        public void End() {
            ended = true;
        }

        protected override IEnumerator execute() {
            // On first command execute, rendering will immediately happen (before MoZ renderer)

            RendererManager manager = solnerex.core.Finder.FindOrThrow<RendererManager>();
            manager.Register(this);
            createCollider(manager.transform);

            while (!ended) {
                // ...then every frame while active, rendering will happen immediately after MoZ renderer
                yield return null;
            }

            destroyCollider();
            manager.Unregister(this);
        }

        void createCollider(Transform parent) {
            // Guarded so each command has at most one collider instance.
            if (colliderInstance == null) {
                colliderInstance = GameObjectUtil.Instantiate(colliderPrefab, parent);
                colliderInstance.Data = card;
                colliderInstance.GetComponentForced<solnerex.core.ui.moz.implementations.MozProviderSourceMarkup>();
            }
        }

        void destroyCollider() {
            if (colliderInstance != null) {
                GameObjectUtil.Destroy(colliderInstance.gameObject);
                colliderInstance = null;
            }
        }

        void IRenderRequester.UpdateCards(IDictionary<DataComposition, VisibilityConfiguration> cards) {
            if (ended) {
                return;
            }

            // Without a render config the animation ends itself, and execute cleans up on its next
            // frame.
            if (!cards.TryGetValue(card, out VisibilityConfiguration visibilityConfig)) {
                // Card is no longer a visible part of the match (probably moved piles)
                Debug.LogWarning("HandMozVoodoo trying to Voodoo card with no config! Bailing out early");
                End();
                return;
            }

            var transform = visibilityConfig.Transform;
            float t = 0;
            float animAge = Time.time - animStartedAt;

            renderer.configData.ColliderData colliderData = null;

            switch (flavor) {
                case Flavor.NONE:
                    colliderData = visibilityConfig.GetOne<renderer.configData.ColliderData>();
                    // Hides the collider and leaves the card in place when no return is running:
                    // before any flavor change, when ReturnDuration is zero or negative, or once
                    // ReturnDuration has passed.
                    if (float.IsNaN(animStartedAt) || config.ReturnDuration <= 0 || animAge > config.ReturnDuration) {
                        colliderInstance.gameObject.SetActive(false);
                    }
                    else {
                        colliderInstance.gameObject.SetActive(true);
                        visibilityConfig.Transform.ApplyToTransform(colliderInstance.transform);

                        // Example: with ReturnDuration 0.5 and 0.25 seconds elapsed, the curve is
                        // evaluated at 0.5. If it returns 0.8, the card is drawn 0.2 of the stored
                        // offset away, and it sits at its place once the curve reaches 1.
                        t = config.ReturnCurve.Evaluate(animAge / config.ReturnDuration);

                        transform.position += (1 - t) * lastOffsetPosition;
                        visibilityConfig.Transform = transform;

                        // The collider in the card's own render config is turned off during the
                        // return, while the separate collider instance stays active at the card's
                        // transform.
                        colliderData.ColliderDisabled = true;
                    }
                    break;

                case Flavor.MoZ:
                    colliderInstance.gameObject.SetActive(true);
                    visibilityConfig.Transform.ApplyToTransform(colliderInstance.transform);

                    var selectionControl = solnerex.core.Finder.FindOrThrow<HydraSelectionControl>();
                    // In MoZ the card is shown only while the selection control reports it as the
                    // selection source.
                    visibilityConfig.Show = selectionControl.EntityIsSource(card.EntityID);
                    break;

                case Flavor.Targeting:
                    // Returning to position with State.MoZ is a jarring look
                    t = config.ReturnCurve.Evaluate(animAge / config.ReturnDuration);
                    transform.position += t * lastOffsetPosition + new Vector3(0f, 1f, 0f);
                    visibilityConfig.Transform = transform;

                    colliderData = visibilityConfig.GetOne<renderer.configData.ColliderData>();
                    colliderData.ColliderDisabled = true;
                    break;
            }
        }

        /// <summary>
        /// Uses the gameplay-animation layer, the same layer OverflowSelection uses.
        /// </summary>
        int IRenderRequester.Layer { get { return (int)MatchCardLayer.GameplayAnimation; } }
    }
}

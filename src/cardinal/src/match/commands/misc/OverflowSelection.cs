/*
 * Controls the played card while the player chooses where an overflowing card goes. It registers
 * with the selection control and the renderer manager, animates the card from its drag position to
 * the UI anchor for the destination pile or the center present spot, then waits for the UI choice
 * to clear. After that it waits until the card is reparented to a support area or to the
 * destination pile, or until a cancel, and outside support areas it plays a move animation to
 * return the card to normal rendering. While registered, UpdateCards replaces the card's transform
 * with the current animated value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cardinal.match.selection;
using cardinal.renderer.configData;
using cardinal.src.emotes;
using cardinal.src.match.selection;
using solnerex.core;
using solnerex.core.attributes;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using hydra.match;
using hydra.match.commands;
using hydra.match.effects;
using UnityEngine;

namespace cardinal.src.match.commands.misc {
    public class OverflowSelection : Command, IRenderRequester {

        /// <summary>
        /// Its ID selects the UI anchor, and outside support areas it is the parent the card must
        /// reach before the move animation.
        /// </summary>
        readonly EntityComponent trueDestinationPile;
        public readonly EntityComponent PlayedCard;

        readonly HydraMatchData match;
        readonly HydraSelectionControl selection;
        readonly HydraDragToPlay play;
        readonly OverflowUI ui;
        EmoteMenu emoteMenu;

        /// <summary>
        /// start and end are the path endpoints. current is what UpdateCards writes each frame, and
        /// it must be set before the first render.
        /// </summary>
        GlobalTransform? start;
        GlobalTransform? end;

        GlobalTransform? current;
        /// <summary>
        /// Set once the choice is made; it tells UpdateCards to mark the card as not at rest.
        /// </summary>
        bool disableMOZ;

        public OverflowSelection(EntityComponent trueDestinationPile) {
            this.trueDestinationPile = trueDestinationPile;

            Finder.FindOrThrow(out match);
            Finder.FindOrThrow(out selection);
            Finder.FindOrThrow(out ui);
            Finder.FindOrThrow(out play);
            Finder.FindOrThrow(out emoteMenu);

            // The played card is the selection control's current source; the constructor throws if
            // that lookup returns null.
            PlayedCard = match.Entities.All[selection.SourceID];
            if (PlayedCard == null) {
                throw new NullReferenceException("Could not find played card for overflow sacrafice.");
            }
        }

        protected override IEnumerator execute() {
            if (trueDestinationPile == null) {
                throw new NullReferenceException("Cannot overflow-present to null pile.");
            }

            selection.RegisterOverflowCommand(this);
            emoteMenu.ToggleOff();
            emoteMenu.enabled = false;
            var renderers = Finder.FindOrThrow<RendererManager>();
            var anims = CardAnimations.Get();

            // Animate from actual position to drag position
            var initialSample = SampleUtil.GetCards(MatchCardLayer.ClickAndDrag);
            // current is set before Register so the first UpdateCards call already has a
            // transform.
            start = initialSample[PlayedCard].Transform;
            current = start;
            renderers.Register(this);

            play.EndDrag();
            ui.Show(PlayedCard, trueDestinationPile);

            // Animate from "drag position" to either N or S anchor
            end = ui.Anchors.TryGetValue(trueDestinationPile.EntityID, out var anchor)
                ? anchor.GetTransform()
                : end = new GlobalTransform(ui.CenterPresent);

            var pathAnim = CardAnimatorFactory.Get("presentOverflow", start.Value, end.Value, anims.Default);
            float startTime = Time.time;
            // Samples the path by elapsed time each frame. Once the duration has passed, the path
            // object is destroyed and current is set to end exactly.
            while (Time.time < startTime + pathAnim.GetDuration()) {
                current = pathAnim.GetTransformAtTime(Time.time - startTime);
                yield return null;
            }
            UnityEngine.Object.Destroy(pathAnim.gameObject);
            current = end;

            // Wait for user to make N or S choice
            while (ui.DestinationPile != null) {
                yield return null;
            }

            disableMOZ = true;

            var isSupport = EntityUtil.IsSupportArea(trueDestinationPile);
            if (isSupport && !ui.CanceledLastSelection) {
                // Waits until the card is parented to either of player 1's support areas.
                while (PlayedCard.Parent.EntityID != match.Entities.Player1.LeftSupportArea.EntityID &&
                       PlayedCard.Parent.EntityID != match.Entities.Player1.RightSupportArea.EntityID) {
                    yield return null;
                }

                renderers.Unregister(this);
    
            } else {
                // Also exits on cancel. The sample is taken before Unregister, while this command
                // still sets the card's transform, and is passed to the move animation.
                while (!ui.CanceledLastSelection && PlayedCard.Parent.EntityID != trueDestinationPile.EntityID) {
                    yield return null;
                }
                var sample = SampleUtil.GetCards(MatchCardLayer.GameplayAnimation);
                renderers.Unregister(this);

                var moveCard = anims.GetMoveAnimation(MatchCardLayer.GameplayAnimation, sample, PlayedCard, anims.Default);
                moveCard.Play();
                while (!moveCard.Completed) {
                    yield return null;
                }
            }

            // Turns the emote menu back on and unregisters from the selection control, undoing the
            // first steps of execute.
            emoteMenu.enabled = true;
            selection.UnregisterOverflowCommand(this);
        }

        int IRenderRequester.Layer {
            get {
                return (int)MatchCardLayer.GameplayAnimation;
            }
        }

        void IRenderRequester.UpdateCards(IDictionary<DataComposition, VisibilityConfiguration> cards) {
            // Throws if a render happens before execute has set a transform.
            if (current == null) {
                throw new NullReferenceException("Transform unassigned for overflow selection.");
            }

            if (cards.TryGetValue(PlayedCard, out var renderConfig)) {
                renderConfig.Transform = (GlobalTransform) current;
                renderConfig.GetOne<ModeData>().Mode = ModeData.DisplayMode.Detailed;
                renderConfig.Show = true;

                if (disableMOZ) {
                    renderConfig.GetOne<CardAnimationData>().AtRest = false;
                }
            }
            else {
                // If the played card is not among the rendered cards, the overflow UI is hidden.
                ui.Hide();
            }
        }
    }
}

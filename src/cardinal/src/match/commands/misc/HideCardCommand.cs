/*
 * Command that keeps one card hidden for a while by registering itself as a render requester whose
 * UpdateCards sets that card's Show flag to false. Given a plain duration, it simply waits that
 * long. Given a destination effect name, it also creates a MatchEffectsArea that plays the effect
 * at the card, takes the wait time from the effect's BlockDuration, and hands the area to a
 * DestroyEffectOnComplete command. After the wait the command unregisters, ending its hide
 * request.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src.prefabs;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using hydra.match.effects;
using UnityEngine;

namespace cardinal.src.match.commands.misc {
    public class HideCardCommand : Command, IRenderRequester {
        readonly EntityComponent card;
        readonly float duration;
        readonly string destinationFX;
        readonly Transform target = null;
        
        public HideCardCommand(EntityComponent card, float duration) {
            this.card = card;
            this.duration = duration;
        }

        /// <summary>
        /// The duration stays 0 here; execute replaces it with the effect's BlockDuration.
        /// </summary>
        public HideCardCommand(EntityComponent card, string destinationFX, Transform target = null) {
            this.card = card;
            this.destinationFX = destinationFX;
            this.target = target;
        }

        protected override IEnumerator execute() {
            var cards = RendererManager.Get();
            
            cards.Register(this);
            var duration = this.duration;
            var destinationFX = this.destinationFX;
            if (destinationFX != null) {
                var config = MatchEffects.GetConfig(destinationFX);
                var side = new GameObject(this.destinationFX).AddComponent<MatchEffectsArea>();
                side.Init(config, card);
                if (target != null) {
                    side.AddOverrideTransformPair(card, new GlobalTransform(target));
                } else {
                    // Without a target, the effect is placed at the card's current transform in
                    // the play-area layer.
                    var elements = SampleUtil.GetCards(MatchCardLayer.PlayAreas);
                    side.AddOverrideTransformPair(card, elements[card].Transform);
                }

                side.Play(null);
                duration = config.BlockDuration; 
                
                // Executed without yielding, so the cleanup runs alongside and this command waits
                // only BlockDuration.
                Finder.FindOrThrow<CommandExecutor>().Execute(new DestroyEffectOnComplete(side));
            }
            yield return new WaitForSeconds(duration);
            cards.Unregister(this);
        }

        void IRenderRequester.UpdateCards(IDictionary<DataComposition, VisibilityConfiguration> cards) {
            cards[card].Show = false;
        }

        int IRenderRequester.Layer { get { return 96; } }
    }
}

/*
 * Tutorial step for a bonus entity owned by player 1. It moves the card to the screen centre,
 * shows a localised prompt naming it, then moves the card back. While it runs it is registered as
 * a render requester, so the card is drawn in ring mode, and the entity's tutorial data is flagged
 * as presenting. Nothing happens if the entity is not found or belongs to another player.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.match.data;
using cardinal.renderer.configData;
using cardinal.src.match.animations.commands;
using cardinal.src.match.messages.effects;
using cardinal.src.tutorials;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.localization;
using solnerex.core.match.commands;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using UnityEngine;

namespace cardinal.src.match.sequences.commands
{
    public class GoingSecondTutorialCommand : SequenceEffect<GoingSecondTutorialEffect>, IRenderRequester
    {
        private EntityComponent bonusEntity;

        [MessageCommandConstructor]
        public GoingSecondTutorialCommand (GoingSecondTutorialEffect effect) : base (effect)
        {
        }

        protected override IEnumerator execute ()
        {
            var matchData = HydraMatchData.Find ();
            
            // TryGetValue also assigns bonusEntity, which is null when the lookup fails.
            // UpdateCards relies on that.
            bool success = matchData.Entities.All.TryGetValue(Effect.PresentedEntity, out bonusEntity);

            if (success && bonusEntity.OwningPlayerID == matchData.Player1AccountID) {
                var rm = Finder.FindOrThrow<RendererManager> ();
                // Registering here makes UpdateCards take effect only for the length of the
                // presentation. Unregister at the end removes the ring-mode override.
                rm.Register (this);
                var anims = CardAnimations.Get();

                var tutorialData = bonusEntity.GetOne<PlayerRingTutorialData>();
                // Waits one frame at a time until the tutorial data reports Ready. Only then is
                // Presenting set.
                while (!tutorialData.Ready)
                {
                    yield return null;
                }
                tutorialData.Presenting = true;

                var sample = SampleUtil.GetCards (MatchCardLayer.GameplayAnimation);

                // Setting the centre card before sampling positions for the move animation makes
                // the screen centre its destination.
                matchData.PresentScreenCenter.Card = bonusEntity;
                var presentAnim = new PlayCardAnimation (anims.GetMoveAnimation(MatchCardLayer.GameplayAnimation, sample, bonusEntity, anims.Default));
                yield return CommandUtil.Execute (presentAnim);

                LocalizedString prompt = new LocalizedString("tutorialGame9.General.VO1", bonusEntity.GetOne<NameData>().Name);
                var tutorialPrompt = Finder.TryFind<PlaymatTutorialPrompts>();
                yield return tutorialPrompt.ShowOffCenterPrompt(prompt, true);
                
                // A fresh sample is taken after the prompt, so the return move starts from where
                // the card is currently shown.
                sample = SampleUtil.GetCards (MatchCardLayer.GameplayAnimation);

                // Clearing the centre card makes the next move animation aim at the card's usual
                // place.
                matchData.PresentScreenCenter.Card = null;
                var unpresentAnim = new PlayCardAnimation (anims.GetMoveAnimation(MatchCardLayer.GameplayAnimation, sample, bonusEntity, anims.Default));
                yield return CommandUtil.Execute (unpresentAnim);
                
                // Cleared only after the return animation completes, so the flag covers the whole
                // round trip.
                tutorialData.Presenting = false;

                rm.Unregister (this);
            }
        }

        #region IRenderRequester
        /// <summary>
        /// Runs for each render pass while registered. The null check skips the override when no
        /// bonus entity was found.
        /// </summary>
        public void UpdateCards(IDictionary<DataComposition, VisibilityConfiguration> cards) {
            if (bonusEntity != null)
            {
                cards[bonusEntity].GetOne<ModeData>().Mode = ModeData.DisplayMode.Ring;
            }
        }

        public int Layer {
            get {
                return 3;
            }
        }
        #endregion
    }
}

/*
 * Animates the prompt canvas's alpha while a draft is active. Each model change records whether
 * draft data exists and whether a draft is in progress, then resets the alpha to 0. Each dirty
 * update stops any running animation and starts one of two alpha animations through the
 * CommandExecutor. The first is chosen only when the collection list is empty, cards are being
 * chosen and more than one pick remains.
 */
using solnerex.core.animation;
using UnityEngine;
using hydra.deckeditor.data;
using cardinal.adventure;

namespace cardinal.src.cardsScreen
{
    public class DraftPromptRender : VersionedSubscriber<CollectionCards>
    {
        [SerializeField]
        private CanvasGroup canvas;
        private cardinal.src.ui.commands.AnimateCanvasGroupAlpha alphaChangeCommand;
        private solnerex.core.commands.CommandExecutor executor;


        bool inDraft;
        bool choosingCards;
        DraftData draft;
        protected override void modelChanged()
        {
            executor = solnerex.core.Finder.FindOrThrow<solnerex.core.commands.CommandExecutor>();
            inDraft = data.TryGetOne(out draft);

            if (inDraft)
            {
                choosingCards = draft.Draft != null;
            }

            canvas.alpha = 0;
        }

        protected override void onDestroy()
        {
            // Stopping here keeps the animation from running on after this component is destroyed.
            if (alphaChangeCommand != null)
            {
                alphaChangeCommand.Running = false;
                alphaChangeCommand = null;
            }
        }

        protected override void dirtyUpdate()
        {
            if (inDraft)
            {
                if (alphaChangeCommand != null)
                {
                    // Stopping the previous animation first keeps two animations from changing the
                    // alpha at the same time.
                    alphaChangeCommand.Running = false;
                }

                if (model.Items.Count == 0 && choosingCards && draft.Draft.RemainingPicks > 1)
                {
                    alphaChangeCommand = new cardinal.src.ui.commands.AnimateCanvasGroupAlpha(canvas, 0.5f, 0.25f, 1f);
                }
                else
                {
                    alphaChangeCommand = new cardinal.src.ui.commands.AnimateCanvasGroupAlpha(canvas, 0.15f, 0f, 0f);
                }
                
                executor.Execute(alphaChangeCommand);
            }
        }
    }
}

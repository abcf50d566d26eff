/*
 * Fills the edited deck automatically with cards chosen by a DeckFinisher, after a tutorial, if
 * present, has a chance to deny the request. When the finisher cannot finish the deck, a message
 * dialog is shown instead; otherwise a spinner covers the work while cards are moved one at a time
 * with MoveToDeck. The static flag behind IsDeckFinishing is set for the whole of the finishing
 * work and cleared at its end.
 */
using cardinal;
using cardinal.src.deckEditor.composition.commands;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.archetypes;
using hydra.deckeditor.tutorials;
using System.Collections;
using UnityEngine;

namespace hydra.deckeditor.commands
{
    public class FinishDeck : Command
    {
        private readonly DeckEditScene scene;
        private readonly DeckFinisher finisher;

        /// <summary>
        /// Static, so it is shared by every FinishDeck instance; it is true from the point the
        /// request is allowed until the finishing work ends.
        /// </summary>
        private static bool isDeckFinishing = false;
        public static bool IsDeckFinishing { get { return isDeckFinishing; } }

        public FinishDeck(DeckEditScene scene, DeckFinisher finisher = null)
        {
            this.scene = scene;
            this.finisher = finisher;
        }

        override protected IEnumerator execute()
        {
            bool allow = true;

            if (allow && scene.Tutorial != null)
            {
                FinishDeckRequest request = new FinishDeckRequest();
                Coroutine endorsement;
                scene.Tutorial.EndorseRequest(request, out endorsement);
                if (endorsement != null)
                {
                    yield return endorsement;
                }

                allow = !request.Denied;
            }

            if (allow)
            {
                isDeckFinishing = true;

                // The cast throws InvalidCastException if the scene model is not an
                // EditDeckFromCollection.
                EditDeckFromCollection model = (EditDeckFromCollection)scene.Model;
                DeckFinisher finisher = this.finisher != null ? this.finisher : new DeckFinisher(model);

                if (finisher.CanFinishDeck == false)
                {
                    DataComposition data = MessageDialog.Create("deckbuilder.finishdeckfail.header", "deckbuilder.finishdeckfail.body", MessageDialog.OpenSounds.Alert, true, new string[] { "common.dialog.ok" });
                    ShowDialog dialog = new ShowDialog(Finder.FindOrThrow<CommonDialogs>().MessagePrefab, data);
                    // Iterating the dialog command and yielding each of its steps runs it inside
                    // this coroutine rather than through the executor.
                    foreach (object step in dialog)
                    {
                        yield return step;
                    }
                }
                else
                {
                    ShowSpinner spinner = new ShowSpinner(0f);
                    CommandUtil.Execute(spinner);
                    yield return null;

                    foreach (ArchetypeComponent newCard in finisher.GetCards())
                    {
                        yield return null;

                        LocalizedString failure;
                        // Each card is checked before it moves; the first card the validator
                        // rejects stops the loop, so later cards are not added even if they would
                        // be valid.
                        if (model.Validator.IsAddValid(newCard, out failure))
                        {
                            foreach (object step in new MoveToDeck(scene, newCard, false))
                            {
                                yield return step;
                            }
                        }
                        else
                        {
                            break;
                        }

                        yield return null;
                    }

                    AudioController.Play("Db_finishdeck");

                    yield return spinner.CloseAndWait();
                }

                isDeckFinishing = false;
            }
        }
    }
}

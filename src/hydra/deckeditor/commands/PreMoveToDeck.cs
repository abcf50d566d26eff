/*
 * Handles a request to put a card into the deck, with two paths chosen by whether the scene model
 * is an AdventureDraftModel. Both paths pass the same gates first: a locked draft, a tutorial
 * denial or a failed validator check stops the request. In a draft, the pick is applied locally
 * and sent with SelectDraftCards; the draft is then reloaded on success, or the player is sent to
 * the main menu on failure. Outside a draft nothing moves; the command only sets Allowed from the
 * card's availability.
 */
using cardinal;
using cardinal.adventure;
using cardinal.adventure.commands;
using cardinal.src.cardsScreen;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.localization;
using hydra.deckeditor.tutorials;
using hydra.tutorials.commands;
using System.Collections;
using UnityEngine;

namespace hydra.deckeditor.commands
{
    public class PreMoveToDeck : Command
    {
        private readonly bool isDrag;
        private readonly DeckEditScene scene;
        private readonly ArchetypeComponent archetype;

        public PreMoveToDeck(DeckEditScene scene, ArchetypeComponent archetype, bool isDrag)
        {
            this.scene = scene;
            this.archetype = archetype;
            this.isDrag = isDrag;
        }

        /// <summary>
        /// Assigned only in the non-draft path; in the draft path, and whenever a gate refuses the
        /// request, it keeps its default of false.
        /// </summary>
        public bool Allowed { get; private set; }

        override protected IEnumerator execute()
        {
            bool allow = true;

            CommandExecutor executor = Finder.FindOrThrow<CommandExecutor>();

            AdventureDraftModel draft = scene.Model as AdventureDraftModel;

            // InputLocked stays true while a pick is in flight, so a second pick started in the
            // meantime is refused here.
            if (draft != null && draft.InputLocked)
            {
                allow = false;
            }

            if (allow && scene.Tutorial != null)
            {
                MoveToDeckRequest request = new MoveToDeckRequest(archetype, isDrag);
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
                LocalizedString failure;
                allow = scene.Validator.IsAddValid(archetype, out failure);
                if (failure != null) { yield return executor.Execute(new FailFeedbackCommand(failure)); }
            }

            if (allow)
            {
                if (draft != null)
                {
                    draft.InputLocked = true;

                    scene.Model.MoveToDeck(archetype.ArchetypeID);
                    scene.Effects.PlayMoveEffect(archetype.ArchetypeID);
                    AudioController.Play(scene.MoveToDeckSound);

                    AdventureModel adventure = AdventureProvider.Find().SelectedAdventure;

                    // Read before the pick is sent. With PicksRemaining at 1, a spinner covers the
                    // request; with 3 picks left, none is shown.
                    bool lastPick = draft.PicksRemaining == 1;

                    ShowSpinner spinner = null;
                    if (lastPick)
                    {
                        spinner = new ShowSpinner(0f);
                        executor.Execute(spinner);
                    }

                    draft.Clear();

                    SelectDraftCards selectCommand = new SelectDraftCards(adventure.DraftEntryID, new[] { archetype.ArchetypeID });
                    yield return selectCommand;

                    ErrorInfo status = selectCommand.Status();
                    if (status.Succeeded)
                    {
                        draft.Load();
                    }
                    else
                    {
                        string message;
                        // One specific status code selects its own message key; every other
                        // failure uses the generic draft error message.
                        if (status.Code == 4100002)
                        {
                            message = "matchmaking.error.ScheduledDraftExpired";
                        }
                        else
                        {
                            message = "draftError.message.unspecific";
                        }

                        yield return new ShowError("draftError.title", message, status);

                        // After any failed pick, the scene changes to the main menu.
                        yield return CommandUtil.Execute(new ChangeScene(SceneName.MainMenu, true, true));
                    }

                    if (lastPick)
                    {
                        yield return spinner.CloseAndWait();
                    }

                    draft.InputLocked = false;
                }
                else
                {
                    // The card's availability alone decides Allowed; when the card is unavailable,
                    // the card info display, if found and allowed, tries to show that card.
                    Allowed = scene.Model.IsCardAvailable(archetype.ArchetypeID);
                    if (!Allowed)
                    {
                        CardInfoDisplay display;
                        if (Finder.TryFind(out display))
                        {
                            if (display.Allowed)
                            {
                                display.TryShow(archetype.ArchetypeID);
                            }
                        }
                    }
                }
            }
        }
    }
}

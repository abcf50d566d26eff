/*
 * Decides whether the deck editor may be exited and reports the outcome in Denied. An active
 * tutorial can veto the exit first. Otherwise the finish-deck prompt runs when enabled, then the
 * deck is saved when it can be. A failed save also denies the exit. Steps from the nested
 * enumerators are yielded through, so they run as part of this command.
 */
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.data.providers;
using hydra.deckbuilder.commands;
using hydra.deckeditor.commands;
using hydra.deckeditor.data;
using hydra.deckeditor.tutorials;
using System.Collections;
using UnityEngine;

namespace cardinal.src.deckBuilder.commands
{
    public class PreExit : Command
    {
        public PreExit()
        {
        }

        public bool Denied { get; private set; }

        protected override IEnumerator execute()
        {
            DeckEditScene editScene = Finder.FindOrThrow<DeckEditScene>();

            if (editScene.Tutorial != null)
            {
                ExitEditorRequest exitEditorRequest = new ExitEditorRequest();
                Coroutine exitRoutine;
                // The returned exit coroutine is not waited on; only the request's Denied flag is
                // read afterwards.
                editScene.Tutorial.EndorseRequest(exitEditorRequest, out exitRoutine);

                Denied = exitEditorRequest.Denied;
            }

            if (!Denied)
            {
                // Fetched before the finish prompt runs, so the save step checks this same
                // DeckSave object.
                DeckSave saveData = editScene.Model.Composition.TryGetOne<DeckSave>();

                FinishDeckData finishDeckData;
                if (editScene.Model.Composition.TryGetOne(out finishDeckData) && finishDeckData.Enabled)
                {
                    foreach (object step in new PromptFinishDeckCommand(editScene))
                    {
                        yield return step;
                    }
                }

                if (saveData != null && saveData.CanSave)
                {
                    DeckEditorSave save = new DeckEditorSave(Finder.FindOrThrow<CommonDialogs>().MessagePrefab, saveData);
                    while (save.MoveNext())
                    {
                        yield return save.Current;
                    }

                    if (save.Success)
                    {
                        // Cleared only on success, so a denied exit keeps unsaved changes flagged.
                        saveData.UnsavedChanges = false;
                    }
                    else
                    {
                        Denied = true;
                    }
                }
            }
        }
    }
}

using System.Collections;
using System.Collections.Generic;
using cardinal.src.match.selection;
using solnerex.core;
using cardinal.src.match.selection.revealDialog;
using solnerex.core.coroutine;
using solnerex.core.localization;
using solnerex.core.match;
using UnityEngine;
using cardinal.src.ui.commands;
using cardinal.src.ui;
using solnerex.core.commands;
using cardinal.match;
using solnerex.core.data.composition;

namespace cardinal.match.selection
{
    public class RevealDialog : MonoBehaviour
    {
        private HydraMatchData match;
        private MatchDialogs dialogLookup;
        private TrueTimelineMatchData selectionModel;
        private HydraSelectionControl selection;
        private LocalizedString prompt;
        private VersionedList<EntityComponent> cards;
        private CommandExecutor executor;
        /// <summary>
        /// Version of the prompt last handled, used so each prompt change is handled only once.
        /// </summary>
        private ulong cachedPrompt;
        /// <summary>
        /// Set when Open runs before the selection has started, so the coroutine waits for it
        /// instead of ending at once.
        /// </summary>
        private bool waitingOnSelection;
        private SOLNEREXCoroutine dialog;
        
        private void Start()
        {
            executor = Finder.FindOrThrow<CommandExecutor>();
            match = Finder.FindOrThrow<HydraMatchData>();
            dialogLookup = MatchDialogs.Find();
            HydraMatchMessageConsumer matchManager = Finder.FindOrThrow<HydraMatchMessageConsumer>();
            selectionModel = matchManager.SelectionModel;
            selection = Finder.FindOrThrow<HydraSelectionControl>();
            prompt = selectionModel.Prompt;
            cards = new VersionedList<EntityComponent>();
        }

        /// <summary>
        /// The dialog opens only for prompts that Prompts.IsCardSelectDialog accepts; other prompt
        /// changes just update the cached version.
        /// </summary>
        private void Update()
        {
            if (cachedPrompt != prompt.Version)
            {
                cachedPrompt = prompt.Version;
                if(Prompts.IsCardSelectDialog(prompt))
                {
                    Open(CurrentlySelectableEntities, (string)prompt);
                }
            }
        }

        /// <summary>
        /// Each selectable id is looked up first in the match's entities, then in the true
        /// timeline; an id found in neither throws.
        /// </summary>
        private List<EntityComponent> CurrentlySelectableEntities
        {
            get
            {
                var entities = new List<EntityComponent>();

                foreach(var id in selection.Indicators.Selectable)
                {
                    EntityComponent result = null;
                    if (!match.Entities.All.TryGetValue(id, out result) && !selectionModel.Entities.All.TryGetValue(id, out result))
                    {
                        var message = string.Format("Could not find EntityID {0} in either the animation nor true data timeline", id);
                        throw new System.Exception(message);
                    }
                    entities.Add(result);
                }
                return entities;
            }
        }

        /// <summary>
        /// Opens the reveal dialog for the given cards, or only refreshes the cards if one is
        /// already running.
        /// </summary>
        public void Open(IEnumerable<EntityComponent> cardsToShow, string titleToken)
        {
            var overflow = Finder.FindOrThrow<OverflowUI>();
            if (!selection.Running)
            {
                waitingOnSelection = true;
            }
            // While the overflow UI has a destination pile, Open does nothing at all: the cards
            // stay as they were and no dialog starts.
            if (overflow.DestinationPile == null)
            {
                // cards is the same list later given to the dialog data, so setting it while a
                // dialog is open changes what that dialog shows.
                cards.Set(cardsToShow);
                // Only one dialog coroutine runs at a time; a second Open while one is running
                // only replaces the cards.
                if (dialog == null)
                {
                    var title = new LocalizedString(titleToken);
                    dialog = new SOLNEREXCoroutine(this, open(title));
                }
            }
        }

        public bool IsOpen
        {
            get { return dialog != null && !dialog.Completed; }
        }

        /// <summary>
        /// Shows the dialog, waits for the selection to start, applies the first button the user
        /// clicks, and closes the dialog if the selection ends before any click.
        /// </summary>
        private IEnumerator open(LocalizedString title)
        {
            var cmd = new ShowDialog(dialogLookup.RevealDialogPrefab, getDialogData(title));
            executor.Execute(cmd);

            while (waitingOnSelection)
            {
                if (selection.Running)
                {
                    waitingOnSelection = false;
                }
                else
                {
                    yield return null;
                }
            }

            // cmd is nulled after dispatch, so one click is applied once even though the loop
            // keeps running until the selection stops.
            while(selection.Running)
            {
                if (cmd != null && cmd.Completed)
                {
                    var data = cmd.Data;
                    dispatchDialogAction(data);
                    cmd = null;
                }
                yield return null;
            }

            // Reached when the selection stopped before the dialog completed, e.g. it was
            // confirmed elsewhere, so the still-open dialog is closed here.
            if (cmd != null && !cmd.Completed)
            {
                cmd.Close();
            }

            // Clearing dialog makes IsOpen false and lets the next Open start a new coroutine.
            dialog = null;
        }
        
        /// <summary>
        /// Button order matters, because dispatchDialogAction looks buttons up by clicked index:
        /// with AllowPass, index 0 is OK (Confirm) and index 1 is the cancel label, which is mapped
        /// to Pass.
        /// </summary>
        private DataComposition getDialogData(LocalizedString title)
        {
            SelectionDialogButtons buttons = null;
            if(selection.Buttons.AllowPass)
            {
                buttons = new SelectionDialogButtons(
                        new SelectionDialogButton(selection, new LocalizableText("common.dialog.ok"), SelectionDialogButton.Actions.Confirm),
                        new SelectionDialogButton(selection, new LocalizableText("common.dialog.cancel"), SelectionDialogButton.Actions.Pass));
                
            }
            else
            {
                buttons = new SelectionDialogButtons(
                        new SelectionDialogButton(selection, new LocalizableText("common.dialog.ok"), SelectionDialogButton.Actions.Confirm));
            }
            
            return new DataComposition
            {
                new DialogTitleData(title),
                new DialogCardsData(cards),
                new DialogReturnData(),
                buttons
            };
        }

        private void dispatchDialogAction(DataComposition data)
        {
            var buttons = data.GetOne<SelectionDialogButtons>();
            // The clicked index points into the buttons built in getDialogData; e.g. index 1 in a
            // pass-allowed dialog reaches selection.Pass().
            var pressed = data.GetOne<DialogReturnData>().ClickedButtonIndex;
            
            // The Cancel branch is never reached by the buttons built here, since none carry the
            // Cancel action.
            switch(buttons.Buttons[pressed].Action)
            {
                case SelectionDialogButton.Actions.Cancel:
                    selection.Cancel();
                    break;
                case SelectionDialogButton.Actions.Confirm:
                    selection.Confirm();
                    break;
                case SelectionDialogButton.Actions.Pass:
                    selection.Pass();
                    break;
                default:
                    break;
            }
        }
    }
}

/*
 * Asks the player whether decks may be changed when they hold more copies of one card than will be
 * owned. It finds the decks through Finder, lets DeckUtil.GetDeckModifications fill a map of
 * affected decks, and builds a localized message from up to two deck names. It then shows a
 * message dialog with cancel and OK buttons and sets Denied when cancel is pressed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using cardinal.src.dialogs;
using solnerex.core.commands;
using solnerex.core.deck;
using cardinal.src.dialogs.dataComponents;
using solnerex.core.data.composition;
using System.Linq;
using cardinal.src.ui.commands;
using solnerex.core.localization;
using solnerex.core.archetypes;
using hydra.collection;
using cardinal.src.cardsScreen.data;

namespace cardinal.src.cardsScreen.commands
{
    /// <summary>
    /// Asks the player to confirm changing decks that use more copies than will be owned. Nothing
    /// is asked when no deck is affected.
    /// </summary>
    public class ConfirmDeckMod : Command
    {
        private readonly ArchetypeID id;
        private readonly uint owned;

        public ConfirmDeckMod(ArchetypeID id, uint owned)
        {
            this.id = id;
            this.owned = owned;
        }

        public bool Denied { get; private set; }

        protected override IEnumerator execute()
        {
			var decks = Finder.FindOrThrow<Decks>();
            var decksToChange = new Dictionary<DeckComponent, uint>();
            // Only the keys and the count of decksToChange are used below. The uint value stored
            // for each deck is never read here.
            DeckUtil.GetDeckModifications(id, owned, decks, decksToChange);

            if (decksToChange.Count > 0)
            {
                LocalizedString message;
                // The message names one deck, two decks, or the first two of many.
                if (decksToChange.Count == 1)
                {
                    message = new LocalizedString("soulTrap.modifyDecks.message.One", decksToChange.First().Key.GetOne<NameLookup>().Name);
                }
                else
                {
                    // Take(2) follows the dictionary's enumeration order, so this code does not
                    // fix which two names appear when three or more decks are affected.
                    var topTwo = decksToChange.Take(2).Select(pair => pair.Key.GetOne<NameLookup>().Name).ToArray();
                    if (decksToChange.Count == 2)
                    {
                        message = new LocalizedString("soulTrap.modifyDecks.message.Two", topTwo[0], topTwo[1]);
                    }
                    else
                    {
                        message = new LocalizedString("soulTrap.modifyDecks.message.Many", topTwo[0], topTwo[1]);
                    }
                }

                // The same DialogReturnData instance goes into the dialog's data. It is read after
                // the dialog is yielded, so ClickedButtonIndex holds the pressed button.
                var result = new DialogReturnData();
                var data = new DataComposition(
                    result,
                    new DialogTitleData("soulTrap.modifyDecks.title"),
                    new DialogMessageData(message, false),
                    new MessageDialogOpenSoundData(MessageDialog.OpenSounds.Alert),
                    new DialogButtonsData(
                        false,
                        new SimpleDialogButtonModel("common.dialog.cancel", SimpleDialogButtonModel.Flavors.Cancel,true),
                        new SimpleDialogButtonModel("common.dialog.ok"))
                );
                // Throws when no CommonDialogs is found, so the dialog is never shown without a
                // prefab.
                var prefab = Finder.FindOrThrow<CommonDialogs>().MessagePrefab;
                yield return new ShowDialog(prefab, data);
                // Button 0 is the cancel button given first below. Denied stays false when no deck
                // is affected.
                if (result.ClickedButtonIndex == 0)
                {
                    Denied = true;
                }
            }
        }
    }
}

/*
 * Shows a dialog panel under the given root and turns the index of the clicked button into Result.
 * The dialog writes its clicked index into a DialogReturnData handed to it inside a data
 * composition, and that index is read only once the yielded ShowPanel step hands control back.
 */
using cardinal.src.dialogs;
using cardinal.src.ui.commands;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.wargServer;
using System.Collections;
using UnityEngine;

namespace cardinal.narthex.commands
{
    /// <summary>
    /// Asks the player whether they are new (button 0) or already have an account (button 1). A
    /// dialog closed without either is Canceled.
    /// </summary>
    public class ShowNewOrExistingPlayer : Command
    {
        readonly RectTransform panelRoot;
        readonly IDialog prefab;

        public ShowNewOrExistingPlayer(RectTransform panelRoot, IDialog prefab, WargSession session)
        {
            this.panelRoot = panelRoot;
            this.prefab = prefab;
        }

        public Results Result { get; private set; }

        protected override IEnumerator execute()
        {
            var result = new DialogReturnData();
            yield return new ShowPanel(panelRoot, prefab, new DataComposition(result));

            // Any index other than 0 or 1 falls to Canceled; a third button with index 2, for
            // example, still gives Canceled.
            switch (result.ClickedButtonIndex)
            {
                case 0:
                    Result = Results.NewPlayer;
                    break;
                case 1:
                    Result = Results.ExistingPlayer;
                    break;
                default:
                    Result = Results.Canceled;
                    break;
            }
        }

        /// <summary>
        /// Canceled is the first member and so the enum's default, which means Result reads
        /// Canceled until execute has set it.
        /// </summary>
        public enum Results
        {
            Canceled,
            NewPlayer,
            ExistingPlayer
        }
    }
}

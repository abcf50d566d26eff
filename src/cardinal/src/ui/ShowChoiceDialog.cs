/*
 * Base for components that let the user pick one item from a list through a dialog. A click, or
 * the command from GetPurchaseCommand, runs setChoices and then onChoicesSet. A pending error is
 * shown in a message dialog and then cleared. A null or empty list is logged and abandoned.
 * Otherwise a dialog is chosen by specifiedChoiceDialog or by item count and shown with the
 * selection cleared. The selected item, or null if none was chosen, then goes to onSelectionMade.
 */
using cardinal.src.data;
using cardinal.src.ui.commands;
using System.Collections;
using solnerex.core.data.composition;
using solnerex.core.commands;
using cardinal.src.prefabs;
using UnityEngine;

namespace cardinal.src.ui
{
    public abstract class ShowChoiceDialog : MonoBehaviour
    {
        protected SelectOneFromList<PrefabDataComponent<SelectableListItem>> choices;
        protected string specifiedChoiceDialog;
        protected string error;

        /// <summary>
        /// Default dialog names used by count: one item, two items, and three or more.
        /// </summary>
        private string singleChoiceDialog = "OneItemSelectionDialog";
        private string twoChoiceDialog = "TwoItemSelectionDialog";
        private string manyChoiceDialog = "CarouselSelectionDialog";

        public void OnClick()
        {
            StartCoroutine(onClick());
        }

        public Command GetPurchaseCommand()
        {
            // Each call wraps a new run of the same click coroutine as a command.
            return onClick().AsCommand();
        }

        protected virtual IEnumerator onClick()
        {
            setChoices();
            yield return onChoicesSet();
        }

        protected virtual IEnumerator onChoicesSet()
        {
            if (error != null)
            {
                var data = MessageDialog.Create("broadcast.dialog.title", error, MessageDialog.OpenSounds.Alert, false, "common.dialog.okay");
                yield return CommandUtil.Execute(new ShowDialog(CommonDialogs.Find().MessagePrefab, data, true));
                // The error is cleared only after the message dialog has been shown, so the next
                // click proceeds normally.
                error = null;
                yield break;
            }
            if (choices == null || choices.List.Count == 0)
            {
                Debug.LogError("No options to choose from!");
                yield break;
            }

            //Choose which dialog we should use to display the options.
            string dialogToFind;
            // A specified dialog name overrides the choice by count.
            if (!string.IsNullOrEmpty(specifiedChoiceDialog))
                dialogToFind = specifiedChoiceDialog;
            else if (choices.List.Count == 1)
                dialogToFind = singleChoiceDialog;
            else if (choices.List.Count == 2)
                dialogToFind = twoChoiceDialog;
            else
                dialogToFind = manyChoiceDialog;

            // The new composition is not stored, so the code relies on its constructor linking it
            // as choices.Composition, which the dialog reads below.
            if (choices.Composition == null)
                new DataComposition(choices);

            // clear the selection
            choices.SelectedIndex = null;

            // show the choices
            yield return new ShowDialog(CommonDialogs.Find().GetDialog(new StringStruct(dialogToFind)), choices.Composition);

            yield return onSelectionMade(choices.Selected);
        }

        protected abstract void setChoices();

        protected abstract IEnumerator onSelectionMade(DataComponent selection);
    }
}

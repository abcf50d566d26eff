/*
 * Opens a message dialog by running a ShowDialog command with the prefab, title, message and
 * button key set in the inspector. getData builds the dialog data and can be overridden to supply
 * other data.
 */
using solnerex.core.commands;
using solnerex.core.data.composition;

using cardinal.src.dialogs;
using cardinal.src.ui.commands;

using UnityEngine;
using UnityEngine.UI;

namespace cardinal.ui
{
    [RequireComponent(typeof(Button))]
    public class OpenDialogButton : MonoBehaviour
    {
        [SerializeField]
        Dialog dialogPrefab = null;

        [SerializeField]
        string title = "profile.title";

        [SerializeField]
        string message = null;

        [SerializeField]
        string button = "common.dialog.ok";

        [SerializeField]
        bool cornerClosable = false;

        public void ShowDialog()
        {
            solnerex.core.Finder.FindOrThrow<CommandExecutor>().Execute(new ShowDialog(dialogPrefab, getData()));
        }

        protected virtual DataComposition getData()
        {
            // An empty button key uses the MessageDialog.Create overload that takes no button
            // argument.
            if (button.Length > 0)
                return MessageDialog.Create(title, message, cornerClosable, button);

            return MessageDialog.Create(title, message, cornerClosable);
        }
    }
}

namespace cardinal.src.adventure.classSelect
{
    using System.Collections;
    using cardinal.adventure.commands;
    using cardinal.src.dialogs;
    using solnerex.core;
    using solnerex.core.commands;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Renderer for arena class button.
    /// </summary>
    public class ArenaClassRenderer : Subscriber<ArenaClassPickData>
    {
        /// <summary>
        /// Confirmation prompt for making a class selection.
        /// </summary>
        [SerializeField]
        private Dialog confirmationDialog = null;

        /// <summary>
        /// Class name.
        /// </summary>
        [SerializeField]
        private Text className = null;

        /// <summary>
        /// Vo to play when class is selected.
        /// </summary>
        private PlayVoiceover playClassSelectedVO = null;

        /// <inheritdoc cref="Subscriber{ArenaClassPickData}.modelChanged"/>
        protected override void modelChanged()
        {
            // The name label is optional in the prefab.
            if (this.className != null)
            {
                this.className.text = this.model.Title;
            }
        }

        /// <summary>
        /// Select a class to enter the arena.
        /// </summary>
        public void SelectClass()
        {
            // Ignored until a model has been assigned.
            if (this.model != null)
            {
                this.StartCoroutine(this.selectClass());
            }
        }

        /// <summary>
        /// Select a class to enter the arena.
        /// </summary>
        /// <returns>Data yielding coroutine.</returns>
        private IEnumerator selectClass()
        {
            var adventureProvider = AdventureProvider.Find();
            var executor = Finder.FindOrThrow<CommandExecutor>();

            var data = new DialogReturnData();
            // The dialog writes the player's answer into data.ReturnValue.
            var showDialog = new cardinal.src.ui.commands.ShowDialog(this.confirmationDialog, data);
            executor.Execute(showDialog);

            while (!showDialog.Completed)
            {
                yield return null;
            }

            // Don't process if player chooses no.
            if ((bool)data.ReturnValue == false)
            {
                yield break;
            }

            // Yielding the command lets the coroutine wait for the class change to finish.
            var changeClass = new AdventureSelectColorCommand(this.model.Id, adventureProvider.SelectedAdventure.DraftEntryID);
            yield return changeClass;
        }
    }
}

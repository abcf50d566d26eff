/*
 * Shows a button that runs the FinishDeck command for the current deck edit scene. The button is
 * hidden while an earlier command is still running or the model is absent or disabled. It is also
 * hidden during the new-deck tutorial until the deck holds at least two cards. Dependencies are
 * looked up in start, and update works out the button state again every frame.
 */
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.settings.serverSettings.definitions;
using cardinal.preferences;
using cardinal.src.cardsScreen.data;
using hydra.deckeditor;
using hydra.deckeditor.commands;
using hydra.deckeditor.data;
using hydra.deckeditor.tutorials;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.deckEditor
{
    public class FinishDeckButton : Subscriber<FinishDeckData>
    {
        [SerializeField]
        private Button button;

        private CommandExecutor executor;
        private Command command;
        private DeckEditScene scene;
		private DeckTotalCount deckCount;

        private void Awake()
        {
            // Starts hidden and non-interactive until update has a model to judge by.
            setButton(false);
            button.onClick.AddListener(handleClick);
        }

        private bool busy
        {
            get
            {
                // True from the click until the command reports Completed, so a second click
                // cannot start another FinishDeck.
                return command != null && !command.Completed;
            }
        }

        private void handleClick()
        {
            if (!busy)
            {
                command = new FinishDeck(scene, null);
                executor.Execute(command);
            }
        }

        protected override void start()
        {
            base.start();

            executor = Finder.FindOrThrow<CommandExecutor>();
            scene = Finder.FindOrThrow<DeckEditScene>();
			EditDeckFromCollection editDeck = Finder.FindOrThrow<DeckEditScene>().Model as EditDeckFromCollection;
			deckCount = editDeck.Composition.GetOne<DeckTotalCount>();
        }

        protected override void update()
        {
            base.update();

			bool hideButton = Prefs.ShowNewDeckTutorial
												 && scene.Tutorial is NewDeckTutorial
												 && deckCount.TotalCardCount < 2;

            // The tutorial condition overrides every other check.
            bool buttonEnabled = hideButton ? false : !busy && model != null && model.Enabled;
            setButton(buttonEnabled);
        }

        private void setButton(bool buttonEnabled)
        {
            button.interactable = buttonEnabled;

            // The GameObject is toggled only when its active state differs from the wanted one.
            if (button.gameObject.activeSelf != buttonEnabled)
            {
                button.gameObject.SetActive(buttonEnabled);
            }
        }
    }
}

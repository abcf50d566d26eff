/*
 * Opens the deck editor for an existing deck, or for a new deck when the deck ID is null. The
 * constructor looks up the decks and fills in a default previous-scene state. `execute` then
 * checks the new-deck slot limit, shows a denial dialog if the limit is reached, and otherwise
 * configures the editor provider and changes scene.
 */
namespace hydra.deckeditor.commands {
	using System;
	using System.Collections;
	using System.Linq;
	using cardinal;
	using cardinal.scenes;
	using cardinal.src.ui.commands;
	using solnerex.core;
	using solnerex.core.commands;
	using solnerex.core.data.providers;
	using solnerex.core.deck;
	using UnityEngine;
	
	public class EditDeck : Command {
		
		private Decks decks;
		
		private readonly DeckID DeckID;
		
		private readonly SceneName sceneToExitTo;
		
		private readonly IPreviousSceneState state;
		
		public bool NewDeckDenied;
		
		public EditDeck(DeckID deckID, SceneName sceneToExitTo) : 
				this(deckID, sceneToExitTo, null) {
		}
		
		public EditDeck(DeckID deckId, SceneName sceneToExitTo, IPreviousSceneState state) {
			this.sceneToExitTo = sceneToExitTo;
			this.DeckID = deckId;
			this.state = state;
			if ((this.state == null)) {
				// With no caller-supplied state, a default is built from sceneToExitTo.
				this.state = new PreviousSceneState(sceneToExitTo, false);
			}
			this.decks = Decks.Find();
		}
		
		public bool Allowed {
			get {
				if ((this.DeckID == null)) {
					// Only decks whose permissions allow deletion count toward the limit, so 34
					// such decks still allows a new one and 35 does not.
					int customDecksCount = this.decks.All.Values.Count(d => d.GetOne<DeckPermissionsData>().AllowDelete);
					return ((customDecksCount 
								< 35));
				}
				// Editing an existing deck is never limited.
				return true;
			}
		}
		
		protected override IEnumerator execute() {
			EditDeckProvider provider = DataProvider.Get<EditDeckProvider>();
			bool allow = this.Allowed;
			if (((this.DeckID == null) 
						&& !(allow))) {
				ShowDialog denyDialog = ShowDialog.ShowDefaultDialog("collection.fulldeckslots.title", L.LT("collection.fulldeckslots.message", new object[] { 35 }));
				yield return Finder.FindOrThrow<CommandExecutor>().Execute(denyDialog);
				// Set only after the dialog command has finished running.
				this.NewDeckDenied = true;
			}
			// When DeckID is set, allow is always true, so existing decks go straight to the
			// editor.
			if (allow) {
				provider.SceneToExitTo = this.sceneToExitTo;
				provider.ConfigureForDeck(DeckID);
				yield return Finder.FindOrThrow<CommandExecutor>().Execute(new ChangeScene(SceneName.DeckEditor, state, false, true));
			}
		}
	}
}

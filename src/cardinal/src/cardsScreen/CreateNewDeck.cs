/*
 * Keeps a deck-creation button in step with the account's feature locks and starts deck editing
 * when it is invoked. Awake disables the button and hides the lock icon. Start fetches the lock
 * model. Update then refreshes the button and icon only when the model's version changes.
 */
using solnerex.core.ids;
using solnerex.core.commands;
using hydra.deckeditor;
using hydra.deckeditor.commands;
using solnerex.core;
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.data.composition;
using solnerex.core.deck;
using solnerex.core.account;
using cardinal.src.account;

namespace cardinal.src.cardsScreen {
    public class CreateNewDeck : MonoBehaviour {
        [SerializeField]
        Selectable button;
        [SerializeField]
        GameObject lockIcon;

        FeatureLocks model;
        /// <summary>
        /// Last lock-model version applied to the UI. It starts at zero, so a model still at
        /// version zero keeps the disabled state set in Awake until its version changes.
        /// </summary>
        ulong cached;

        void Awake() {
            this.button.interactable = false;
            this.lockIcon.SetActive(false);
        }

        void Start() {
            this.model = Finder.FindOrThrow<AccountProvider>().Account.GetOne<FeatureLocks>();
        }

        void Update() {
            if(cached != model.Version) {
                cached = model.Version;
                dirtyUpdate();
            }
        }

        void dirtyUpdate() {     
            // While battle is locked, the button is disabled and the lock icon is shown.
            this.button.interactable = !model.BattleLocked;
            this.lockIcon.SetActive(model.BattleLocked);
        }

        public void CreateDeck() {
            Finder.FindOrThrow<CommandExecutor>().Execute(new EditDeck(null, SceneName.DeckSelector));
        }
    }
}

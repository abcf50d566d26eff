/*
 * Opens the deck info dialog through a ShowDeckInfo command, passing the deck's name, cost, type
 * and color counts, colors, delete, copy, avatar, save and permission data. The button starts
 * disabled and is enabled once data arrives, unless the deck carries draft data. A click takes one
 * of two paths. Inside a deck edit scene, found in Awake, it reads the data attached to this
 * component and can be blocked by the scene's tutorial. Elsewhere it loads the deck into the
 * parent collection list's edit deck and reads that composition instead.
 */
using cardinal.src.deckEditor.composition.commands;
using UnityEngine.UI;
using UnityEngine;
using solnerex.core.deck;
using UnityEngine.EventSystems;
using solnerex.core;
using cardinal.src.dialogs;
using cardinal.src.cardsScreen.data;
using cardinal.src.analytics;
using hydra.deckeditor.data;
using hydra.deckeditor;
using cardinal.data;
using hydra.deckeditor.tutorials;
using solnerex.core.commands;
using cardinal.adventure;

namespace cardinal.src.cardsScreen
{
    [RequireComponent(typeof(Button))]
    public class DeckInfoButton : Subscriber
    {
        [SerializeField]
        private GameObject dialogPrefab;

        private Button button;
        private DeckEditScene scene;

        private void Awake()
        {
            button = GameObjectUtil.GetComponentOrThrow<Button>(gameObject);
            // Until dataChanged runs, the button ignores clicks, so showDialog never runs before
            // data exists.
            button.interactable = false;

            button.onClick.AddListener(showDialog);
            // TryFind leaves scene null when there is no DeckEditScene, and showDialog uses that
            // to pick the collection path.
            Finder.TryFind(out scene);
        }

        protected override void dataChanged()
        {
            base.dataChanged();
            if (data.Has<DraftData>())
            {
                button.interactable = false;
            }
            else
            {
                button.interactable = true;
            }
        }

        private void showDialog()
        {
            if (scene != null)
            {
                showDialogFromDeckEdit();
            }
            else
            {
                showDialogFromCollection();
            }
        }

        private void showDialogFromDeckEdit()
        {
            var canMutate = true;

            IDeckEditorTutorial tut = scene.Tutorial;

            
            if(tut != null)
            {
                RenameDeckRequest req = new RenameDeckRequest();
                UnityEngine.Coroutine endorsementCoroutine;

                // The tutorial can deny a rename request; a denial sets canMutate to false, and
                // then no dialog opens.
                tut.EndorseRequest(req, out endorsementCoroutine);
                canMutate = !req.Denied;
            }

            DeckPermissionsData permissions = null;
            // Permissions are optional on this path; when absent, null is passed on to
            // ShowDeckInfo.
            Data.TryGetOne<DeckPermissionsData>(out permissions);

            if (canMutate)
            {
                Finder.FindOrThrow<CommandExecutor>().Execute(
                    new ShowDeckInfo(
                        GameObjectUtil.GetMonoInterface<IDialog>(dialogPrefab),
                        new DeckIDComponent(data.GetOne<DeckSave>().DeckEditor.DeckID),
                        Data.GetOne<DeckName>(),
                        Data.GetOne<DeckCountsByCost>(),
                        Data.GetOne<ColorsData>(),
                        Data.GetOne<DeckCountsByType>(),
                        Data.GetOne<DeckCountsByColor>(),
                        Data.GetOne<DeleteDeckData>(),
                        Data.GetOne<CopyDeckData>(),
                        Data.GetOne<DeckAvatar>(),
                        Data.GetOne<hydra.deckeditor.data.DeckSave>(),
                        permissions
                    )
                );
            }
        }

        private void showDialogFromCollection()
        {
            DeckComponent deckComponent = Data.GetOne<DeckComponent>();
            // The provider is configured and the deck loaded before any Composition value below is
            // read.
            Finder.FindOrThrow<EditDeckProvider>().ConfigureForDeck(deckComponent.DeckID);
            EditDeckFromCardsScene editDeck = GetComponentInParent<CollectionDeckList>().EditDeck;
            editDeck.Load(deckComponent);
            CommandUtil.Execute(
                new ShowDeckInfo(
                    GameObjectUtil.GetMonoInterface<IDialog>(dialogPrefab),
                    new DeckIDComponent(editDeck.DeckID),
                    editDeck.Composition.GetOne<DeckName>(),
                    editDeck.Composition.GetOne<DeckCountsByCost>(),
                    Data.GetOne<ColorsData>(),
                    editDeck.Composition.GetOne<DeckCountsByType>(),
                    editDeck.Composition.GetOne<DeckCountsByColor>(),
                    editDeck.Composition.GetOne<DeleteDeckData>(),
                    editDeck.Composition.GetOne<CopyDeckData>(),
                    editDeck.Composition.GetOne<DeckAvatar>(),
                    editDeck.Composition.GetOne<DeckSave>(),
                    editDeck.Composition.GetOne<DeckPermissionsData>()
                )
            );
        }
    }
}

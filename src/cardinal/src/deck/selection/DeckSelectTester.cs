/*
 * A scene harness that opens the deck select dialog over and over with fake decks and
 * inspector-chosen options, destroys each dialog once it closes, and logs the outcome. It builds
 * the model through the long DeckSelectModel.Create, so the model needs no account, switchboard or
 * Prefs state, and it reads the results back through the model's getters.
 */
namespace cardinal.src.deck.selection
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using cardinal.src.dialogs;
    using cardinal.src.ranked;
    using solnerex.core;
    using solnerex.core.attributes;
    using solnerex.core.deck;
    using hydra.attributes;
    using hydra.enums;
    using UnityEngine;

    public class DeckSelectTester : MonoBehaviour
    {
        [SerializeField]
        private FlatDialog prefab;

        [SerializeField]
        private DeckSelectMode mode;

        [SerializeField]
        private AIDifficulties difficulty;

        [SerializeField]
        private AIDifficulties maxDiffcultyUnlocked = AIDifficulties.Hard;

        /// <summary>
        /// Chooses between Ranked and Casual as the starting mode; this harness never starts in
        /// Practice.
        /// </summary>
        [SerializeField]
        private bool isRanked;

        /// <summary>
        /// Passed through as allowRanked.
        /// </summary>
        [SerializeField]
        private bool allowRankedToggle;

        [SerializeField]
        private int deckCount = 3;

        [SerializeField]
        private bool autoSelectDeck;

        [SerializeField]
        private bool showDeckModTutorial;

        [SerializeField]
        private bool showSecondAvailableDeckTutorial;
        
        /// <summary>
        /// Zero produces a LegendaryRank, and 1 to 12 produce a ConstellationRank with that number.
        /// </summary>
        [SerializeField, Range(0, 12)]
        private int currentRank = 3;

        /// <summary>
        /// Waits one frame first, then loops forever, opening the next dialog as soon as the
        /// previous one finishes.
        /// </summary>
        private IEnumerator Start()
        {
            yield return null;

            while (true)
            {
                var dialog = openDialog();

                // Steps the nested enumerator by hand so that each value it yields is passed on to
                // Unity's coroutine runner.
                while (dialog.MoveNext())
                {
                    yield return dialog.Current;
                }
            }
        }

        private IEnumerator openDialog()
        {
            FlatDialog controller = GameObjectUtil.Instantiate(prefab, transform);

            var instanceTransform = controller.GetComponent<RectTransform>();

            // Stretches the dialog to fill its parent.
            instanceTransform.anchorMax = Vector2.one;
            instanceTransform.anchorMin = Vector2.zero;
            instanceTransform.offsetMax = Vector2.one;
            instanceTransform.offsetMin = Vector2.zero;

            List<DeckComponent> decks = new List<DeckComponent>();

            for (int i = 0; i < deckCount; ++i)
            {
                decks.Add(createDeck(i));
            }

            // Auto-select takes the first fake deck; with deckCount 0 the selection stays null.
            DeckComponent selectedDeck = autoSelectDeck && deckCount > 0 ? decks[0] : null;

            IRank rank = null;

            if (currentRank == 0)
            {
                rank = new LegendaryRank(8888);
            }
            else
            {
                var ranked = new ConstellationRank();
                // The inspector Range keeps this value at 1 to 12 here, so the unsigned conversion
                // cannot overflow.
                ranked.Constellation = Convert.ToUInt32(currentRank);
                rank = ranked;
            }
            
            // allowCasual keeps its default of true and no story node is supplied.
            var model = DeckSelectModel.Create(
                mode,
                decks.AsReadOnly(),
                selectedDeck,
                difficulty,
                isRanked ? DeckSelectModel.Modes.Ranked : DeckSelectModel.Modes.Casual,
                maxDiffcultyUnlocked,
                allowRankedToggle,
                rank,
                showDeckModTutorial,
                showSecondAvailableDeckTutorial);

            yield return null;

            controller.Open(model);

            // Polls once per frame until the dialog reports that it is closed.
            while (!controller.Closed)
            {
                yield return null;
            }

            Destroy(controller.gameObject);

            // The model outlives the destroyed dialog object, so it can still be read after
            // Destroy.
            logOutput(model);
        }

        private void logOutput(solnerex.core.data.composition.DataComposition data)
        {
            if (DeckSelectModel.GetIsCancel(data))
            {
                Debug.Log("Deck select canceled.");
            }
            else
            {
                DeckComponent selected = DeckSelectModel.GetSelectedDeck(data);

                // An edit request with no selected deck is logged as creating a new deck, because
                // GetSelectedDeck returns Selected directly whenever an edit was requested.
                if (DeckSelectModel.GetIsDeckEdit(data))
                {
                    if (selected == null)
                    {
                        Debug.Log("Creating a new deck.");
                    }
                    else
                    {
                        Debug.Log("Editing a deck: " + selected.Name);
                    }
                }
                else
                {
                    // Only the Story and Play modes are logged; any other mode produces no output.
                    switch (DeckSelectModel.GetMode(data))
                    {
                        case DeckSelectMode.Story:
                            Debug.Log("Playing Story with " + selected.Name);
                            break;
                        case DeckSelectMode.Play:
                            if (DeckSelectModel.GetSelectedMode(data) == DeckSelectModel.Modes.Practice)
                            {
                                Debug.LogFormat("Playing {0} Practice with {1}", DeckSelectModel.GetDifficultySelected(data), selected.Name);
                            }
                            else
                            {
                                Debug.LogFormat("Playing {0} Versus with {1}", (DeckSelectModel.GetIsRankedSelected(data) ? "Ranked" : "Casual"), selected.Name);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Makes an offline deck with a fresh Guid, so every deck ID is distinct, and names it by
        /// its index, for example "FakeDeck 0".
        /// </summary>
        private DeckComponent createDeck(int i)
        {
            // Attribute definitions are initialized lazily, the first time a deck is created.
            if (AttributeDefinitions.Definitions == null)
            {
                AttributeDefinitions.Initialize(HydraAttributes.Definitions);
            }

            SerializableDeck json = new SerializableDeck();
            json.DeckID = new DeckID(Guid.NewGuid());
            json.Name = "FakeDeck " + i;

            return HydraDecks.CreateOfflineDeck(json);
        }
    }
}

/*
 * Builds a toggle list of deck items from the data's deck list and keeps it in sync with a shared
 * SelectedData in both directions. dataChanged drops the old selection subscription, fetches the
 * new SelectedData and starts the initialize coroutine. That coroutine subscribes, generates the
 * items, puts every toggle in one group, copies the screen's mode into each item's data and then
 * raises onDecksLoaded. Toggle clicks write the group's active deck into SelectedData, and
 * SelectedData changes are re-raised through onValueChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cardinal.preferences;
using cardinal.src.ui;
using cardinal.data;
using cardinal.src.cardsScreen;
using cardinal.src.deck.selection;

using solnerex.core;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.deck;
using solnerex.core.localization;
using solnerex.core.products;
using solnerex.core.settings;
using solnerex.core.settings.serverSettings;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace cardinal.deck
{
    [Serializable]
    public class DeckListCell
    {
        public DeckItem deckItem;
        public RectTransform transform;
        public Animator animator;

        public List<GameObject> enabledChildren;
        public bool hiding;

        /// <summary>
        /// A new cell starts with no enabled children and not hiding.
        /// </summary>
        public DeckListCell(DeckItem deckItem, RectTransform transform, Animator animator)
        {
            this.deckItem = deckItem;
            this.transform = transform;
            this.animator = animator;

            this.enabledChildren = new List<GameObject>();
            this.hiding = false;
        }
    };
    
    [Serializable]
    public class DeckListCellRow
    {
        [SerializeField]
        public List<DeckListCell> cells;
    };
    
    public class DeckSelectList : Subscriber, IPrefabProvider<DeckComponent>
    {
        [SerializeField] private DeckItem deckPrefab = default;
        [SerializeField] private GameObject newDeckButton = default;
        [SerializeField] private ToggleGroup toggleGroup = default;
        
        [SerializeField]
        public List<DeckListCellRow> sortedCellRows = new List<DeckListCellRow>();

        [Serializable]
        public class DeckSelectedEvent : UnityEvent<DeckComponent> { }

        [SerializeField] private DeckSelectedEvent _onValueChanged = new DeckSelectedEvent();

        [SerializeField] private UnityEvent onDecksLoaded = new UnityEvent();

        /// <summary>
        /// Shared selection model taken from the data. initialize subscribes to it and
        /// removeModelListener unsubscribes, so each subscription is paired with one removal.
        /// </summary>
        private SelectedData<DeckComponent> selectedData;

        private readonly List <DeckItem> items = new List<DeckItem>();


        protected override void dataChanged()
        {
            base.dataChanged();

            // This must run before selectedData is replaced. Otherwise the old model would keep
            // calling selectionChanged on this list.
            removeModelListener();

            data.GetOne(out selectedData);
            // The deck list is optional on the data. If it is absent, no deck items are generated.
            StartCoroutine(initialize(data.TryGetOne<SimpleListComponent<DeckComponent>>()?.List));
        }

        void removeModelListener()
        {
            if (selectedData != null)
            {
                selectedData.OnSelectionChanged -= selectionChanged;
            }
        }

        IEnumerator initialize(IList<DeckComponent> availableDecks)
        {
            // The handler is attached here rather than in dataChanged, so it is live only once a
            // generation pass has begun.
            selectedData.OnSelectionChanged += selectionChanged;
            ModeData deckSelectMode;
            // The mode is optional; deckSelectMode stays null when the data has none.
            data.TryGetOne(out deckSelectMode);
            items.Clear();
            if (availableDecks != null)
            {
                yield return CardinalListUtil.GenerateItemsAsync(availableDecks, this, transform, items, 1, 3);
            }
            foreach (var newItem in items)
            {
                var toggle = newItem.gameObject.GetComponentInChildren<Toggle>();
                toggle.group = toggleGroup;
                // When nothing is selected, toggles keep whatever state the generated item gave
                // them.
                if (selectedData.Selected != null){
                    toggle.isOn = (newItem.Model == selectedData.Selected);
                }

                toggle.onValueChanged.AddListener(toggleChanged);

                var newData = newItem.Provider.Data;
                var newMode = newData.TryGetOne<ModeData>();
                // Items with no ModeData get their own clone, so changing one item's mode cannot
                // change another's. Items that already have one only take the mode value.
                if (deckSelectMode != null)
                {
                    if (newMode == null)
                    {
                        newData.Add(deckSelectMode.Clone());
                    }
                    else
                    {
                        newMode.Mode = deckSelectMode.Mode;
                    }
                }
            }
            // The button can only stay active, never become active here. It remains on only if it
            // was already active in the hierarchy and the preference flag is false.
            newDeckButton.SetActive(newDeckButton.activeInHierarchy && !(bool)Prefs.ShowSecondDeckAvailableMessage);
            onDecksLoaded.Invoke();

        }



        /// <summary>
        /// Clears both events so listeners added by other objects do not outlive this list.
        /// </summary>
        protected override void onDestroy()
        {
            removeModelListener();
            onValueChanged.RemoveAllListeners();
            onDecksLoaded.RemoveAllListeners();
        }


        /// <summary>
        /// Every deck uses the same prefab, whatever the datum is.
        /// </summary>
        IView<DeckComponent> IPrefabProvider<DeckComponent>.GetPrefab(DeckComponent datum)
        {
            return deckPrefab;
        }

        /// <summary>
        /// The isOn argument is ignored and the group is read instead. Example: turning deck A off
        /// while B is on selects B, and turning off the last active toggle sets the selection to
        /// null.
        /// </summary>
        void toggleChanged(bool isOn)
        {
            Toggle firstToggleThatIsOn = toggleGroup.ActiveToggles().FirstOrDefault();
            if (firstToggleThatIsOn == null)
            {
                selectedData.Selected = null;
            }
            else
            {

                selectedData.Selected = firstToggleThatIsOn.GetComponentOrThrow<DeckItem>().Model;
            }
        }

        void selectionChanged(DeckComponent selected)
        {
            onValueChanged.Invoke(selected);
        }

        public UnityEvent<DeckComponent> onValueChanged
        {
            get { return _onValueChanged; }
        }
    }
}

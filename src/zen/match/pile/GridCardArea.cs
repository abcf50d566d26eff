/*
 * Lays out a versioned list of match cards on a grid area, showing a window of at most maxItems
 * cards that starts at ItemOffset. updateCards receives a visibility config for each card. It
 * first updates the area's item bounds and card list when the list's version or the offset has
 * changed. It then gives each card's config a transform from its grid slot, along with a parent,
 * display mode and show flag. Cards before or after the window are put in the first or last slot
 * and hidden, and subclasses can adjust each slot's transform through mutateTransform.
 */
using cardinal.match.render;
using cardinal.renderer.configData;
using solnerex.core.data.composition;
using solnerex.core.layout;
using solnerex.core.match;
using solnerex.core.rendererManagement.configData;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;
using zen.match.renderer;

namespace zen.match.pile {
    [RequireComponent(typeof(LayoutArea))]
    public class GridCardArea : MatchCardsRequester {
        protected MatchCardLayer layer => _layer;
        /// <summary>
        /// The integer value of the enum, so PlayAreas gives 16.
        /// </summary>
        public override int Layer => (int) _layer;

        [SerializeField] MatchCardLayer _layer = MatchCardLayer.PlayAreas;
        /// <summary>
        /// A negative value means no cap, so every card gets a slot and the offset is ignored.
        /// </summary>
        [SerializeField] int maxItems = -1;

        public virtual IVersionedList<EntityComponent> Cards {
            get { return _Cards; }
            // Assigning a different list resets both the offset and the version last seen to 0;
            // assigning the same list again does nothing.
            set {
                if (_Cards != value) {
                    cardsVersion = 0;
                    _Cards = value;
                    _Offset = 0;
                }
            }
        }

        protected override void start() {
            base.start();

            layoutArea = GetComponent<GridArea>();

            // Measures a sample card in the current display mode once at start; every slot then
            // uses these bounds.
            var fc = SampleUtil.GetFauxCard(displayMode, transform);

            cardBounds = manager.PrefabProvider.GetBoundsForData(fc.Key, fc.Value);
        }

        public int ItemOffset {
            get { return _Offset; }
            set {
                if (Cards != null) {
                    // Clamps to 0..Count-1, so with 10 cards 15 becomes 9; without a list the
                    // assignment is ignored. The layout is marked dirty only when the offset
                    // actually changes.
                    value = Mathf.Clamp(value, 0, Cards.Count - 1);
                    if (_Offset != value) {
                        _Offset = value;
                        markDirty();
                    }
                }
            }
        }
        public int ItemsShown => itemsShown;
        /// <summary>
        /// With maxItems 3, 10 cards and offset 8 this is min(2, 3) = 2 slots; with a negative
        /// maxItems all 10 cards get slots. It reads Cards, so it needs a list to be set.
        /// </summary>
        int itemsShown =>
                maxItems < 0
                        ? Cards.Count
                        : Mathf.Min(Cards.Count - ItemOffset, maxItems)
                ;
        public Bounds CardBounds => cardBounds;
        /// <summary>
        /// The wrapper is created once over the live items list, so readers see later trims and
        /// pads without needing a new wrapper.
        /// </summary>
        public ReadOnlyCollection<Bounds> Items {
            get {
                if (_Items == null) {
                    _Items = new ReadOnlyCollection<Bounds>(items);
                }

                return _Items;
            }
        }

        protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards) {
            // Does nothing while the object is inactive or no list is set.
            if (gameObject.activeInHierarchy && Cards != null) {
                updateLayoutItems();

                // With no slots the loop is skipped, since there would be no slot index to place
                // cards in.
                if (itemsShown > 0) {
                    for (var i = 0; i < Cards.Count; i++) {
                        var entity = Cards[i];

                        var show = false;

                        // Example with offset 2 and 3 slots: card 1 gives j = -1, which is clamped
                        // to slot 0 and hidden. Card 3 gets slot 1 and follows showCards. Card 6
                        // gives j = 4, which is clamped to slot 2 and hidden.
                        var j = i - ItemOffset;
                        if (j < 0) {
                            j = 0;
                            show = false;
                        } else if (j < itemsShown) {
                            show = showCards;
                        } else {
                            j = itemsShown - 1;
                            show = false;
                        }

                        // Slot j indexes the area's transforms, which updateLayoutItems has just
                        // sized to itemsShown items.
                        var layoutTransform = layoutArea.Transforms[j];
                        var localTransform = mutateTransform(entity.Composition, layoutTransform);

                        var t = localTransform.ToGlobal(transform);
                        var config = getConfig(cards, (DataComposition) entity);

                        // Every card in the list, hidden or not, has its config rewritten on each
                        // call.
                        config.GetOne<HierarchyData>().Parent = transform;
                        config.Transform = t;
                        config.Show = show;
                        config.GetOne<ModeData>().Mode = displayMode;
                    }
                }
            }
        }

        /// <summary>
        /// Hook for subclasses; the base version returns the slot transform unchanged.
        /// </summary>
        protected virtual LocalTransform mutateTransform(DataComposition card, LocalTransform t) {
            return t;
        }

        void markDirty() {
            dirty = true;
        }

        IVersionedList<EntityComponent> _Cards;
        GridArea layoutArea;
        Bounds cardBounds;
        ReadOnlyCollection<Bounds> _Items;
        int _Offset = 0;
        readonly List<Bounds> items = new List<Bounds>();
        bool dirty = false;

        ulong cardsVersion = 0;

        void updateLayoutItems() {
            // Rebuilds only when the list's version has moved or the offset changed since the last
            // rebuild.
            if (Cards != null && (cardsVersion != Cards.Version || dirty)) {
                cardsVersion = Cards.Version;
                dirty = false;

                // Trims or pads the bounds list to exactly itemsShown entries, each padded entry
                // being the sampled card bounds.
                if (items.Count > itemsShown) {
                    items.RemoveRange(itemsShown, items.Count - itemsShown);
                } else while (items.Count < itemsShown) {
                    items.Add(cardBounds);
                }

                // The area gets the bounds list and the full card list; GridLayout reads card i to
                // place item i.
                layoutArea.SetItems(items);
                layoutArea.SetCards(Cards);
            }
        }
    }
}

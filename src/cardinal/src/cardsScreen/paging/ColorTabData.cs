namespace cardinal.src.cardsScreen.paging
{
    using System;
    using System.Collections.Generic;
    using cardinal.data;
    using solnerex.core.archetypes;
    using solnerex.core.data.composition;
    using hydra.enums;
    using hydra.deckeditor;

    /// <summary>
    /// Splits the filtered collection into colour tabs: a card of one colour goes to that colour's
    /// tab, a card of several colours to Multicolor, a colourless card to Neutral. FilteredCollection
    /// holds the selected tab's cards in the source's order.
    /// </summary>
    public class ColorTabData : VersionedDataComponent
    {
        public enum Availability
        {
            Enabled,
            DisabledForMaxColors,
            DisabledForNoCardsInSearch,
            DisabledForNotEnoughCards
        }

        private static readonly int TabCount = Enum.GetValues(typeof(ColorTabs)).Length;

        private readonly CollectionSource source;
        private readonly List<DataComposition>[] tabItems = new List<DataComposition>[TabCount];
        private readonly List<DataComposition> filteredCollection = new List<DataComposition>();
        private ColorTabs? selected;
        private ulong cachedSource;
        private bool built;

        public ColorTabData(CollectionSource source)
        {
            this.source = source;
            for (int i = 0; i < TabCount; i++)
            {
                tabItems[i] = new List<DataComposition>();
            }
        }

        public static ColorTabs TabOf(DataComposition card)
        {
            ColorsData colors = card.GetOne<ArchetypeStack>().Archetype.GetOne<ColorsData>();
            if (colors.IsNeutral)
            {
                return ColorTabs.Neutral;
            }
            // Neutral beside real colours does not make a card multicolour.
            int count = 0;
            Colors single = Colors.Neutral;
            foreach (Colors color in colors)
            {
                if (color != Colors.Neutral)
                {
                    single = color;
                    count++;
                }
            }
            return count == 1 ? single.ToTab() : ColorTabs.Multicolor;
        }

        /// <summary>
        /// Sorts the source's items into the tabs when the source changes. A selected tab left
        /// empty moves to the first tab that has cards.
        /// </summary>
        private void update()
        {
            if (built && cachedSource == source.Version)
            {
                return;
            }
            built = true;
            cachedSource = source.Version;
            foreach (var list in tabItems)
            {
                list.Clear();
            }
            foreach (DataComposition card in source.Items)
            {
                tabItems[(int)TabOf(card)].Add(card);
            }
            if (!selected.HasValue || tabItems[(int)selected.Value].Count == 0)
            {
                ColorTabs? first = null;
                for (int i = 0; i < TabCount && !first.HasValue; i++)
                {
                    if (tabItems[i].Count > 0)
                    {
                        first = (ColorTabs)i;
                    }
                }
                // With no cards at all the old selection stays, showing an empty tab.
                if (first.HasValue)
                {
                    selected = first;
                }
            }
            filteredCollection.Clear();
            if (selected.HasValue)
            {
                filteredCollection.AddRange(tabItems[(int)selected.Value]);
            }
            markDirty();
        }

        public IList<DataComposition> FilteredCollection
        {
            get
            {
                update();
                return filteredCollection;
            }
        }

        public Availability GetAvailability(ColorTabs tab)
        {
            update();
            return tabItems[(int)tab].Count > 0 ? Availability.Enabled : Availability.DisabledForNoCardsInSearch;
        }

        public ColorTabs? GetSelectedTab()
        {
            update();
            return selected;
        }

        /// <summary>
        /// A tab with no cards in the current search cannot be selected.
        /// </summary>
        public void SelectTab(ColorTabs tab)
        {
            update();
            if (selected != tab && tabItems[(int)tab].Count > 0)
            {
                selected = tab;
                filteredCollection.Clear();
                filteredCollection.AddRange(tabItems[(int)tab]);
                markDirty();
            }
        }

        /// <summary>
        /// The next (or previous) tab after the selected one that has cards, or null.
        /// </summary>
        public ColorTabs? NextTab(bool increment)
        {
            update();
            if (!selected.HasValue)
            {
                return null;
            }
            int step = increment ? 1 : -1;
            for (int i = (int)selected.Value + step; i >= 0 && i < TabCount; i += step)
            {
                if (tabItems[i].Count > 0)
                {
                    return (ColorTabs)i;
                }
            }
            return null;
        }

        public bool CanIncrement()
        {
            return NextTab(true).HasValue;
        }

        public bool CanDecrement()
        {
            return NextTab(false).HasValue;
        }

        public override ulong Version
        {
            get
            {
                update();
                return base.Version;
            }
        }
    }
}

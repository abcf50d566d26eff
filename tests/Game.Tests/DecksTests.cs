using System.Collections.Generic;
using System.Linq;
using cardinal.src.cardsScreen;
using cardinal.src.cardsScreen.paging;
using Xunit;
using hydra.attributes;
using hydra.deckeditor;
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using UnityEngine;

namespace Game.Tests
{
    public class DecksTests
    {
        // Browsing the collection: 30 cards in pages of 12 give pages 0-11, 12-23 and a short 24-29.
        [Fact]
        public void CollectionPagesStepThroughTheCardsAndJumpToAnItem()
        {
            var cards = Enumerable.Range(0, 30).ToList();
            var paging = new PagingModel(0, 0);
            paging.Reset(cards.Count, 12);
            Assert.False(paging.CanDecrement);
            Assert.True(paging.CanIncrement);

            Assert.True(paging.PageToIndex(27));
            var page = new List<int>();
            paging.GetCurrentPage(cards, page);
            Assert.Equal(Enumerable.Range(24, 6), page);
            Assert.False(paging.CanIncrement);
            Assert.Throws<System.InvalidOperationException>(() => paging.Increment());

            Assert.False(paging.PageToIndex(3));
            Assert.Equal(0, paging.Index);
        }

        // The collection's text filter: whole words from their start, any case, markup skipped.
        [Fact]
        public void TextSearchMatchesWholeWordsAndSkipsMarkup()
        {
            const string text = "Deal 2 <b>damage</b> to a creature.";
            Assert.True(SearchUtil.CheckWordMatch(text, "deal"));
            Assert.True(SearchUtil.CheckWordMatch(text, "damage"));
            Assert.True(SearchUtil.CheckWordMatch(text, "creature"));
            Assert.False(SearchUtil.CheckWordMatch(text, "dam"));
            Assert.False(SearchUtil.CheckWordMatch("Summon cats", "cat"));
        }
    }

    [Collection("Engine")]
    public class DeckEditorTests
    {
        class Name : NameLookup
        {
            readonly string text;
            public Name(string text) { this.text = text; }
            protected override string name() { return text; }
        }

        class Source : IArchetypeSource
        {
            public readonly System.Collections.Generic.Dictionary<ArchetypeID, ArchetypeComponent> all = new System.Collections.Generic.Dictionary<ArchetypeID, ArchetypeComponent>();
            public ReadOnlyDictionary<ArchetypeID, ArchetypeComponent> All { get { return new ReadOnlyDictionary<ArchetypeID, ArchetypeComponent>(all); } }
            public bool Initialized { get { return true; } }
            public ulong Version { get { return 1; } }
            public void Request() { }
        }

        static ArchetypeComponent card(Source source, string name, int? cost)
        {
            var attributes = new MutableAttributes();
            attributes.GetAttribute(HydraAttributes.HydraCost).Value = cost;
            var archetype = new ArchetypeComponent(new ArchetypeID(System.Guid.NewGuid()), attributes);
            new DataComposition(new DataComponent[] { archetype, new Name(name) });
            source.all.Add(archetype.ArchetypeID, archetype);
            return archetype;
        }

        // The collection in the deck editor lists its stacks by cost (none counts as 0), then name.
        [Fact]
        public void SortedCollectionListsCardsByCostThenName()
        {
            PlayerLoop.Reset();
            var source = new Source();
            var archetypes = new GameObject("session").AddComponent<Archetypes>();
            archetypes.SetSource(source);
            var cards = new[] { card(source, "Wolf", 3), card(source, "Bear", 3), card(source, "Spark", null), card(source, "Giant", 7), card(source, "ant", 1) };
            var stacks = new MutableArchetypeStacks(archetypes, ArchetypeSourceData.Sources.Collection, false);
            foreach (var archetype in cards)
                stacks.SetCount(archetype.ArchetypeID, 2);

            var collection = new CollectionSource(stacks, true);
            Assert.Equal(new[] { "Spark", "ant", "Bear", "Wolf", "Giant" },
                collection.Items.Select(item => item.GetOne<ArchetypeStack>().Archetype.GetOne<NameLookup>().Name));
            Assert.Equal(10, collection.TotalCardCount);
        }
    }
}

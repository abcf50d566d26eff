using System.Collections.Generic;
using System.Linq;
using cardinal.src.cardsScreen;
using cardinal.src.cardsScreen.paging;
using Xunit;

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
}

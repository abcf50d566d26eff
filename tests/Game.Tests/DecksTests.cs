using System.Collections.Generic;
using System.Linq;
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
    }
}

/*
 * Deck name that is set once at construction and returned unchanged afterwards.
 */
using hydra.deckeditor.data;

namespace cardinal.src.cardsScreen.data
{
	public class ImmutableDeckName : DeckName
	{
		private readonly string name;

		public ImmutableDeckName(string name) : base(false)
		{
			this.name = name;
		}

		public override string Name => this.name;
	}
}

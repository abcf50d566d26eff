/*
 * Produces an automatic deck name from the deck's colors, regenerating it only when the colors'
 * version changes, and can be seeded with a previously stored name.
 */
using cardinal.src.card;
using cardinal.src.localization;
using solnerex.core.localization;
using solnerex.core.subscriptions;
using solnerex.core.util;
using cardinal.data;

namespace cardinal.src.cardsScreen.data
{
	public class DeckNameGenerator : VersionedModel
	{
		const string FORMAT = "deckEditor.autoDeckName.{0}";

		readonly ColorsData colors;
		ulong cached;
		readonly LocalizedString autoName = new LocalizedString();

		public DeckNameGenerator(ColorsData colors)
		{
			this.colors = colors;
		}

		public LocalizedString GetAutoName()
		{
			this.updateAutoName();
			return this.autoName;
		}

		public void SetPreviousName(string previousAutoName)
		{
			if (string.IsNullOrEmpty(previousAutoName))
			{
				// Clearing the cache makes the next read rebuild the name from the colors, unless
				// their version is still 0.
				this.cached = 0;
			}
			else
			{
				// Matching the colors' current version keeps the restored name until the colors
				// change.
				this.cached = this.colors.Version;
				this.autoName.Set(previousAutoName);
			}
		}

		void updateAutoName()
		{
			if (this.cached != this.colors.Version)
			{
				this.cached = this.colors.Version;

				this.autoName.Set(ColorStringUtil.GetString(this.colors, FORMAT));
			}
		}

		public override ulong Version
		{
			get
			{
				this.updateAutoName();

				return base.Version + this.autoName.Version;
			}
		}
	}
}

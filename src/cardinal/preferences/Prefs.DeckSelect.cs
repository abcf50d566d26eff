using solnerex.core.settings.playerPrefs.definitions;
using cardinal.src.deck.selection;

namespace cardinal.preferences
{
	/// <summary>
	/// The deck select's remembered play mode, apart from the rest of the table because its type
	/// lives with the deck select.
	/// </summary>
	public static partial class Prefs
	{
		public static readonly EnumPrefDefinition<DeckSelectModel.Modes> LastSelectedPlayMode = EnumPrefDefinition<DeckSelectModel.Modes>.UserPref("lastSelectedPlayMode", DeckSelectModel.Modes.Practice);
	}
}

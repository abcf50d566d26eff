/*
 * Creates a label saying which deck a reward card was added to. More than one deck gives a generic
 * message. Exactly one gives the deck's name, unless landing access is limited, which gives a
 * different text. An empty list creates nothing, and each dirty update with decks instantiates a
 * new label.
 */
namespace cardinal.src.rewards.rendering {
	using account;
	using cardinal.data;
	using data;
	using solnerex.core;
	using solnerex.core.account;
	using solnerex.core.deck;
	using solnerex.core.platform;
	using localization;
	using UnityEngine;
	using UnityEngine.UI;

	public class CardAddedLabelRenderer : VersionedSubscriber<SimpleListComponent<DeckComponent>> {

		[SerializeField] PlatformDependentInstantiator labelCreator;

		protected override void dirtyUpdate() {
			if (model.List.Count > 1) {
				var instance = labelCreator.Instantiate();
				instance.GetComponentInChildren<Text>().text = L.LT("rewards.cards.addedToMultipleDecks");
			} else if (model.List.Count == 1) {
				var instance = labelCreator.Instantiate();
				string text;
				if (Finder.FindOrThrow<AccountProvider>().Account.GetOne<FeatureLocks>().LandingAccessLimited) {
					text = L.LT("rewards.cards.addedToDeckPreLandingUnlock");
				} else {
					// The localized text is a format string that receives the single deck's name
					// at {0}.
					text = string.Format(L.LT("rewards.cards.addedToDeck"), model.List[0].GetOne<DeckNameData>().Name);
				}
				instance.GetComponentInChildren<Text>().text = text;
			}
		}
	}
}

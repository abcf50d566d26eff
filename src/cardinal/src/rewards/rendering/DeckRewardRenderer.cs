using cardinal.cards.data;
using cardinal.src.rewards.data;
using cardinal.src.ui;
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.src.rewards.rendering
{
	/// <summary>
	/// Shows the first earned archetype's deck art only for deck rewards, and hides the provider
	/// otherwise.
	/// </summary>
	public class DeckRewardRenderer : VersionedSubscriber<InternalRewardType>
	{
		[SerializeField]
		private SubscriptionProvider deckProvider;

		[SerializeField]
		private ResourceSprite sprite;

		protected override void dirtyUpdate()
		{
			if (model.Value == InternalRewardType.Type.Deck) {
				deckProvider.Data = data.GetOne<ArchetypesEarned>().GetArchetype(1).Composition;

				// For this to work we must go straight to the sprite asset directly. This is not ideal.
				CardImageData cardImageData = deckProvider.Data.GetOne<CardImageData>();
				sprite.AssetName = cardImageData.Image;
			}
			else {
				deckProvider.gameObject.SetActive(false);
			}
		}
	}
}

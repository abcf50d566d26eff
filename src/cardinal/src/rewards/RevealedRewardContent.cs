using cardinal.src.rewards.data;
using UnityEngine;

namespace cardinal.src.rewards
{
	/// <summary>
	/// Picks a content prefab once a chest is open, with extra context taking priority over the
	/// reward type.
	/// </summary>
	public class RevealedRewardContent : RewardContentController
	{
		[SerializeField]
		private SubscriptionProvider guildRankReward;

		[SerializeField]
		private SubscriptionProvider questReward;

		[SerializeField]
		private SubscriptionProvider cardReward;

		[SerializeField]
		private SubscriptionProvider currencyReward;

		[SerializeField]
		private SubscriptionProvider containerReward;

		[SerializeField]
		private SubscriptionProvider progressionReward;

		protected override void modelChanged()
		{
			base.modelChanged();
			if (model.IsOpen) {
				Reveal();
			}
		}

		private bool instantiated;
		private SubscriptionProvider instance; // Not really necessary; exists in case we need to reference it later

		public override void Reveal()
		{
			// Guards against instantiating twice.
			if (!instantiated) {
				SubscriptionProvider Prefab = null;

				// Hack to simplify logic; we want these reward controllers to live in internal "chest" context...
				// Unfortunately there's no good way I can pass along external context cleanly, so we fake it.
				InternalRewardType wrappedRewardType = model.InternalContent.GetOne<InternalRewardType>();

				if (model.ExtraContext == LegacyWrappedReward.Context.FromGuildRank) {
					Prefab = guildRankReward;
				}
				else if (model.ExtraContext == LegacyWrappedReward.Context.FromQuest) {
					Prefab = questReward;
				}
				else {
					// Types such as Map, Disc and NONE have no prefab here, so nothing is shown.
					switch (wrappedRewardType.Value) {
						case InternalRewardType.Type.Card:
							Prefab = cardReward;
							break;
						case InternalRewardType.Type.Gems:
						case InternalRewardType.Type.Gold:
						case InternalRewardType.Type.Tickets:
							Prefab = currencyReward;
							break;
						case InternalRewardType.Type.Pack:
						case InternalRewardType.Type.Deck:
							Prefab = containerReward;
							break;
						case InternalRewardType.Type.LevelUp:
							Prefab = progressionReward;
							break;
					}
				}
				if (Prefab != null) {
					instance = GameObjectUtil.Instantiate(Prefab, transform);
					instance.Data = model.InternalContent;
					instantiated = true;
				}
			}
		}
	}

	/// <summary>
	/// Opens the chest, plays the effect, then reveals one frame later.
	/// </summary>
	public class RevealRewardCommand : solnerex.core.commands.Command
	{
		private readonly RewardContentController contentAnchor;
		private readonly LegacyWrappedReward chest;
		private readonly ParticleSystem effects;

		public RevealRewardCommand(RewardContentController contentAnchor, LegacyWrappedReward chest, ParticleSystem effects)
		{
			this.contentAnchor = contentAnchor;
			this.chest = chest;
			this.effects = effects; // Note: this is a one-shot kind of thing.
		}

		protected override System.Collections.IEnumerator execute()
		{
			// Opening first parses the contents before Reveal reads them.
			chest.IsOpen = true;
			effects.Play();

			// There might be a better way to wait for the effect to finish
			yield return null; // wait 1 frame
			if (contentAnchor != null) {
				contentAnchor.Reveal();
			}
		}
	}

	/// <summary>
	/// Base for views that reveal a wrapped reward's content.
	/// </summary>
	public abstract class RewardContentController : Subscriber<LegacyWrappedReward>
	{
		public abstract void Reveal();
	}
}

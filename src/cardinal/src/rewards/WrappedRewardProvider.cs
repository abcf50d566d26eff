/*
 * Exposes a wrapped reward to the view and starts its reveal when clicked.
 */
using cardinal.src.rewards.data;
using solnerex.core;
using UnityEngine;

namespace cardinal.src.rewards
{
	public class WrappedRewardProvider : DataComponentProviderView<LegacyWrappedReward>
	{
		[SerializeField]
		private TriggeredInstantiator openEffect;

		[SerializeField]
		private RewardContentController revealer;

		public void Clicked()
		{
			// A reveal starts only while the reward is interactable, which also requires it to be
			// unopened. It runs a RevealRewardCommand through the command executor, using the
			// particle system of a freshly spawned open effect.
			if (Model.Interactable) {
				// Temporary without preview info
				Finder.FindOrThrow<solnerex.core.commands.CommandExecutor>().Execute(new RevealRewardCommand(revealer, Model, openEffect.Instantiate().GetComponentInChildren<ParticleSystem>()));
			}
		}
	}
}

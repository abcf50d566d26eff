/*
 * Keeps a deck reward's tooltip empty until its reward controller reports Opened, checking once
 * per frame, then sets the tooltip to the name of an earned archetype.
 */
using cardinal.src.rewards.data;
using cardinal.src.rewards.rendering;
using solnerex.core.ui.ugui.tooltips;
using System.Collections;
using UnityEngine;

namespace cardinal.src.rewards
{
	[RequireComponent(typeof(Reward3DController))]
	[RequireComponent(typeof(StringTooltipSource))]
	public class DeckRewardTooltip : MonoBehaviour
	{
		private StringTooltipSource tooltip;
		private Reward3DController controller;

		private void Start()
		{
			this.tooltip = GetComponent<StringTooltipSource>();
			this.controller = GetComponent<Reward3DController>();

			// Cleared at start so no text shows while the reward is still unopened.
			this.tooltip.TooltipString = string.Empty;

			StartCoroutine(enableWhenOpened());
		}

		private IEnumerator enableWhenOpened()
		{
			while (controller.State != RewardStates.Opened)
			{
				yield return null;
			}

			// The name comes from the archetype that GetArchetype(1) returns from the reward's
			// ArchetypesEarned data.
			this.tooltip.TooltipString = controller.RewardComposition.GetOne<ArchetypesEarned>().GetArchetype(1).GetOne<solnerex.core.data.NameData>().Name;
		}
	}
}

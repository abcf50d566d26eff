/*
 * Extends the feature button with a landing access check and a tooltip for each state. When
 * landing access is limited and disableIfLandingLocked is set, the button is made non-interactable
 * with the disabled tooltip, and the base check is skipped. Otherwise the base decides, and the
 * tooltip shows the bulwarked or enabled text.
 */
using cardinal.src.account;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.switchboard;
using solnerex.core.ui.ugui.tooltips;
using UnityEngine;

namespace cardinal.src.landing
{
	[RequireComponent(typeof(StringTooltipSource))]
	public class DisableLandingFeatureButton: DisableFeatureButton
	{
		FeatureLocks featureLocks;
		StringTooltipSource tooltip;

		[SerializeField]
		string enabledTooltip = string.Empty;
		[SerializeField]
		string disabledTooltip = string.Empty;
		[SerializeField]
		string bulwarkedTooltip = string.Empty;
		[SerializeField]
		bool disableIfLandingLocked = true;

		protected override void start()
		{
			base.start();

			// Cached once; dirtyUpdate reads LandingAccessLimited from it on each update.
			featureLocks = Finder.FindOrThrow<AccountProvider>().Account.GetOne<FeatureLocks>();

			tooltip = GetComponent<StringTooltipSource>();
		}

		protected override void dirtyUpdate()
		{
			if(featureLocks.LandingAccessLimited && disableIfLandingLocked)
			{
				button.interactable = false;
				tooltip.TooltipString = disabledTooltip;
			}
			else
			{
				base.dirtyUpdate();

				if(Bulwarked)
				{
					tooltip.TooltipString = bulwarkedTooltip;
				}
				else
				{
					tooltip.TooltipString = enabledTooltip;
				}
			}
		}
	}
}

/*
 * Sets a profile arena-rank badge's tooltip from the account's feature locks and the profile
 * model. When the configured feature is locked the tooltip shows the serialized locked text;
 * otherwise it shows a key built from the yearly best, PvE or PvP tier. Awake clears the tooltip,
 * start fetches the feature locks, and each model change rebuilds the text.
 */
using System;
using cardinal.src.account;
using cardinal.src.profile.data;
using solnerex.core.ui.ugui.tooltips;
using UnityEngine;

namespace cardinal.src.landing {
	[RequireComponent(typeof(StringTooltipSource), typeof(cardinal.src.ui.tooltips.UGUITooltipReporter))]
	public class ProfileArenaRankTokenTooltip : Subscriber<ProfileData>
	{
		enum Status
		{
			Available,
			Locked
		}
		enum ProfileArenaToken
		{
			Solo,
			Versus
		}
		[SerializeField] private ProfileArenaToken tokenType;
		[SerializeField] private string lockedTooltip;
		[SerializeField] private LockableFeatures feature;
		[SerializeField] private bool IsBestDisplay;

		StringTooltipSource tooltip;

		FeatureLocks locks;

		/// <summary>
		/// Starts the tooltip as empty so no text shows before the first model change.
		/// </summary>
		private void Awake()
		{
			tooltip = GameObjectUtil.GetComponentOrThrow<StringTooltipSource>(gameObject);
			tooltip.TooltipString = string.Empty;
		}

		protected override void start()
		{
			// getStatus reads these locks, so status cannot be computed before start has run.
			locks = solnerex.core.Finder.FindOrThrow<solnerex.core.account.AccountProvider>().Account.GetOne<FeatureLocks>();	
		}

		/// <summary>
		/// Only SoloArena, Battle, VersusArena and Quests are mapped; any other feature counts as
		/// available and logs a warning.
		/// </summary>
		Status getStatus()
		{
			bool locked;
			switch (feature)
			{
				case LockableFeatures.SoloArena:
					locked = locks.ArenaSoloLocked;
					break;
				case LockableFeatures.Battle:
					locked = locks.BattleLocked;
					break;
				case LockableFeatures.VersusArena:
					locked = locks.ArenaVersusLocked;
					break;
				case LockableFeatures.Quests:
					locked = locks.QuestsLocked;
					break;
				default:
					locked = false;
					Debug.LogWarning("LockableFeatureButton has unexpected value: " + feature);
					break;
			}

			return locked ? Status.Locked : Status.Available;
		}

		protected override void modelChanged()
		{
			Status status = getStatus();
			if (status == Status.Locked)
			{
				tooltip.TooltipString = lockedTooltip;
			}
			else
			{
				// When set, IsBestDisplay overrides tokenType and shows the yearly best tier.
				if (IsBestDisplay)
				{
					hydra.enums.ArenaTiers tier = (hydra.enums.ArenaTiers) model.Profile.Arena.YearlyBest;
					// Builds a key from the tier enum's name, e.g. tier PitDog gives
					// "profile.arenaranks.name.PitDog".
					tooltip.TooltipString = string.Format("profile.arenaranks.name.{0}", tier);
				}
				else
				{
					switch (tokenType)
					{
						case ProfileArenaToken.Solo:
							hydra.enums.ArenaTiers SoloTier = (hydra.enums.ArenaTiers) model.Profile.Arena.PveTier;
							tooltip.TooltipString = string.Format("profile.arenaranks.name.{0}", SoloTier);
							break;	
						case ProfileArenaToken.Versus:
							hydra.enums.ArenaTiers VersusTier = (hydra.enums.ArenaTiers) model.Profile.Arena.PvpTier;
							tooltip.TooltipString = string.Format("profile.arenaranks.name.{0}", VersusTier);
							break;
					}
				}				
			}
		}
	}

	[Obsolete("If you see me, delete me")]
	public class SetPlayButtonActiveFromOnlyLandingUnlocked : MonoBehaviour
	{
		
	}
}

/*
 * Renders one AI difficulty entry in a combo box with its icon and localized name. Medium and Hard
 * show a lock while the account's matching feature lock is still in place.
 */
using UnityEngine;
using UnityEngine.UI;

using solnerex.core.ui.ugui;
using solnerex.core.account;

using hydra.enums;
using cardinal.src.account;
using cardinal.ui;

namespace cardinal.src.versus.UI
{
	public class DifficultyOption : ComboBoxNode<AIDifficulties>
	{
		[SerializeField]
		Text label;
		[SerializeField]
		DifficultyIconRenderer icon;
		[SerializeField]
		Image lockIcon;
		FeatureLocks featureLocks;

		/// <summary>
		/// The entry stays blank until init supplies a difficulty.
		/// </summary>
		protected override void awake()
		{
			base.awake();
			label.text = string.Empty;
			icon.gameObject.SetActive(false);
			lockIcon.enabled = false;
		}

		protected override void init(AIDifficulties datum)
		{
			icon.gameObject.SetActive(true);
			icon.Model = datum;
			label.text = EnumUtil.LocalizeValue<AIDifficulties>(datum);

			// Easy never touches the lock icon, so it keeps the hidden state set in awake. The
			// account's FeatureLocks is fetched once, on the first Medium or Hard entry, and
			// reused after that.
			if (datum == AIDifficulties.Medium)
			{
				if (featureLocks == null)
				{
					featureLocks = solnerex.core.Finder.FindOrThrow<AccountProvider>().Account.GetOne<FeatureLocks>();
				}
				lockIcon.enabled = !featureLocks.AIAdeptUnlock;
			}
			else if (datum == AIDifficulties.Hard)
			{
				if (featureLocks == null)
				{
					featureLocks = solnerex.core.Finder.FindOrThrow<AccountProvider>().Account.GetOne<FeatureLocks>();
				}
				lockIcon.enabled = !featureLocks.AIExpertUnlock;
			}

		}
	}
}

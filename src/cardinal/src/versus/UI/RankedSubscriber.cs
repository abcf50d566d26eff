/*
 * Drives the casual/ranked toggle and the rank display for the selected versus mode. Each frame it
 * checks two feature switches; unless both modes are open, it locks the toggle and forces the
 * model's ranked flag. On model changes it syncs the toggle and shows one of three states:
 * nothing, a spinner while the rank loads, or the rank name and icon.
 */
using cardinal.src.deck.selection;
using cardinal.src.ranked;
using solnerex.core;
using UnityEngine;
using UnityEngine.UI;

using solnerex.core.switchboard;

namespace cardinal.src.versus.UI
{
	public class RankedSubscriber : VersionedSubscriber<SelectedVersusMode>
	{
		void Awake()
		{
			root.gameObject.SetActive(false);
			toggle.onValueChanged.AddListener(setMode);
			toggle.interactable = false;
			displayLabel.text = string.Empty;
		}

		protected override void start()
		{
			base.start();
			Finder.FindOrThrow<FeatureSwitchboard>(out bulwarking);
		}

		protected override void update()
		{
			base.update();
			if (model != null)
			{
				var casual = bulwarking.GetStatus("matchcasualpvpfeature").Open;
				var ranked = bulwarking.GetStatus("matchrankedpvpfeature").Open;
				// For example, casual closed with ranked open forces IsRanked to true, and both
				// closed forces it to false.
				if (casual && ranked)
				{
					toggle.interactable = true;
				}
				else
				{
					toggle.interactable = false;
					model.IsRanked = ranked;
				}
			}
		}

		protected override void dirtyUpdate()
		{
			root.gameObject.SetActive(true);
			toggle.isOn = model.IsRanked;

			// When not ranked, both label and spinner are hidden. When ranked but the rank hasn't
			// arrived yet, only the spinner shows.
			if(!model.IsRanked)
			{
				displayLabel.gameObject.SetActive(false);
				displaySpinner.SetActive(false);
			}
			else if (model.CurrentRank == null)
			{
				displayLabel.gameObject.SetActive(false);
				displaySpinner.SetActive(true);
			}
			else
			{
				displayLabel.gameObject.SetActive(true);
				displaySpinner.SetActive(false);
				displayLabel.text = RankUtil.RankToName(model.CurrentRank);
				imageLoader.Load(model.CurrentRank);
			}
		}

		private void setMode(bool isOn)
		{
			if (model != null)
			{
				model.IsRanked = isOn;
			}
		}

		[SerializeField]
		GameObject root;
		[SerializeField]
		Toggle toggle;
		[SerializeField]
		GameObject displaySpinner;
		[SerializeField]
		Text displayLabel;
		[SerializeField]
		RankedIconImageLoader imageLoader;
		
		FeatureSwitchboard bulwarking;
	}
}

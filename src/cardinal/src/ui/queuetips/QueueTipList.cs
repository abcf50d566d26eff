/*
 * Picks random queue tips by weight without repeats. Each request keeps only the tips that fit the
 * mode and race, have a positive level weight and have not been shown yet, then spins a weighted
 * roulette over them. Once every matching tip has been shown, the shown list is cleared and the
 * cycle starts over. LoadFromJson builds the list from a JSON resource and the account's level and
 * race data.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.data;
using solnerex.core.util;
using cardinal.src.account;
using cardinal.src.versus.UI;
using hydra.enums;

namespace cardinal.src.ui.queuetips
{
	public class QueueTipList 
	{
		const string DEFAULT_PATH = "QueueTips/QueueTipsData";
		private List<QueueTip> queueTips = new List<QueueTip>();
		private List<QueueTip> availableQueueTips = new List<QueueTip>();
		private List<QueueTip> displayedTips = new List<QueueTip>();
		private AccountRaceData raceData;
		private float weightSum = 0f;
		private float percentileSum = 0f;

		public QueueTipList(List<QueueTip> queueTips, AccountLevelData levelData, AccountRaceData raceData)
		{
			this.queueTips = queueTips;
			this.raceData = raceData;
		}

		public string GetRandomTipText(TipRotator.QueueTipType tipType)
		{
			string tip = string.Empty;
			getAvailableQueueTips (tipType);
			availableQueueTips.Sort(queueTipSortByWeight);
			// Shares of weightSum are added up until they reach a uniform value in [0,1]; with
			// weights 1 and 3 the running shares are 0.25 and 1.0, so 0.5 picks the second tip.
			float percentile = Random.value;
			percentileSum = 0f;
			foreach(QueueTip availableTip in availableQueueTips)
			{
				float percentileToAdd = availableTip.CurrentWeightFromLevel / weightSum;
				percentileSum += percentileToAdd;
				if (percentileSum >= percentile)
				{
					tip = availableTip.TipText;
					displayedTips.Add(availableTip);
					break;
				}
			}
			
			// Empty when no tip matches the mode and race even after the shown list is cleared.
			return tip;
		}
		
		private int queueTipSortByWeight(QueueTip tipA, QueueTip tipB)
		{
			return tipA.Weight.CompareTo(tipB.Weight);
		}
		
		private void getAvailableQueueTips(TipRotator.QueueTipType tipType)
		{
			availableQueueTips.Clear();
			weightSum = 0f;
			foreach (QueueTip tip in queueTips)
			{
				if (tipIsAvailable(tip, tipType))
				{
					availableQueueTips.Add(tip);
					weightSum += tip.CurrentWeightFromLevel;
				}
			}
			// If only tips that were already shown are left, the shown list is cleared and the
			// scan runs once more; the second pass cannot recurse again because the shown list is
			// now empty.
			if (availableQueueTips.Count == 0 && displayedTips.Count != 0)
			{
				displayedTips.Clear();
				getAvailableQueueTips(tipType);
			}
		}
		
		private bool tipIsAvailable(QueueTip queueTip, TipRotator.QueueTipType tipType)
		{
			if (!displayedTips.Contains(queueTip)&& queueTip.CurrentWeightFromLevel > 0 && queueTip.TipTypes.Contains(tipType))
			{
				// An empty race list makes the tip visible to every race.
				if (queueTip.RacesTipIsVisibleTo.Count == 0 || queueTip.RacesTipIsVisibleTo.Contains(raceData.PlayerRace))
				{
					return true;
				}
			}
			return false;
		}
		
		public static QueueTipList LoadFromJson(string path = DEFAULT_PATH)
		{
			var accountProvider = Finder.TryFind<AccountProvider>();
			var accountLevelData = accountProvider.Account.GetOne<AccountLevelData>();
			var raceData = accountProvider.Account.GetOne<AccountRaceData>();

			TextAsset jsonFile = Resources.Load<TextAsset>(path);
			
			QueueTipContainer jsonContainer;
			JSON.Deserialize(jsonFile.text, out jsonContainer);
			
			List<QueueTip> queueTips = new List<QueueTip>();
			foreach (QueueTipJSONData queueTipJSONData in jsonContainer.QueueTips)
			{
				queueTips.Add(new QueueTip(queueTipJSONData, accountLevelData));
			}
			
			return new QueueTipList(queueTips, accountLevelData, raceData);
		}
	}
}

/*
 * One queue tip built from its JSON entry, whose effective weight depends on the account level and
 * is recomputed only when that level differs from the last one it saw.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
using cardinal.src.account;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.data;
using solnerex.core.util;
using hydra.enums;
using cardinal.src.versus.UI;

namespace cardinal.src.ui.queuetips
{
	public class QueueTip
	{
		public string TipText = string.Empty;
		public List<TipRotator.QueueTipType> TipTypes = new List<TipRotator.QueueTipType>();
		public List<Races> RacesTipIsVisibleTo = new List<Races>();
		public float Weight;
		public int LevelThreshold;
		public float WeightChange;
		
		private AccountLevelData levelData;
		/// <summary>
		/// Starting at int.MinValue makes the constructor's first check compute the weight.
		/// </summary>
		private int cachedLevel = int.MinValue;
		private float currentWeightFromLevel;
		
		public QueueTip(QueueTipJSONData jsonData, AccountLevelData levelData)
		{
			TipText = jsonData.TipText;
			this.TipTypes.AddRange(jsonData.Modes);
			LevelThreshold = jsonData.LevelThreshold;
			WeightChange = jsonData.WeightChange;
			Weight = jsonData.Weight;
			if (jsonData.RacesTipIsVisibleTo != null && jsonData.RacesTipIsVisibleTo.Length > 0)
			{
				RacesTipIsVisibleTo.AddRange(jsonData.RacesTipIsVisibleTo);
			}
			
			this.levelData = levelData;
			setCurrentWeightFromLevelIfNeeded();
		}

		public float CurrentWeightFromLevel
		{
			get{
				setCurrentWeightFromLevelIfNeeded ();
				return currentWeightFromLevel;
			}
		}

		private void setCurrentWeightFromLevelIfNeeded()
		{
			if(cachedLevel != levelData.Level)
			{
				cachedLevel = levelData.Level;
				// Below the threshold the base weight applies, and at or above it WeightChange is
				// added; weight 2, change -2 and threshold 10 give 2 at level 9 and 0 at level 10.
				currentWeightFromLevel =  cachedLevel < LevelThreshold ? Weight : Weight + WeightChange;
			}
		}
	}
}

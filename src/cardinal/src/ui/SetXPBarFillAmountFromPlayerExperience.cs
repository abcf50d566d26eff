/*
 * Drives an XP bar animator from the account's level data, pushing a progress value and a
 * max-level flag only when the data's version changes.
 */
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.ui;
using cardinal.src.util;
using cardinal.src.account;
using System;
using UnityEngine;

namespace cardinal.src.ui {
	public class SetXPBarFillAmountFromPlayerExperience : MonoBehaviour {
		[SerializeField] Animator xpBarAnimator;

		AccountLevelData levelData;
		ulong cachedLevelVersion;

		private readonly string ProgressValue = "ProgressValue";
		private readonly string IsMaxLevel = "IsMaxLevel";
		
		private void Start() {
			levelData = Finder.FindOrThrow<solnerex.core.account.AccountProvider>().Account.GetOne<AccountLevelData>();

		}

		void OnEnable() {
			// Resetting the cached version makes the next Update push the current values again
			// after the component is re-enabled.
			cachedLevelVersion = 0;
		}

		private void Update() {
			if(levelData != null && levelData.Version != cachedLevelVersion) {
				cachedLevelVersion = levelData.Version;

				if (levelData.IsMaxLevel) {
					xpBarAnimator.SetFloat(ProgressValue, 1.0f);
					xpBarAnimator.SetBool(IsMaxLevel, true);
				} else {
					xpBarAnimator.SetFloat(ProgressValue, getFillBarPercent());
					xpBarAnimator.SetBool(IsMaxLevel, false);
				}
			}
		}

		private float getFillBarPercent() {
			var requiredExpForNextLevel = ExperienceToLevelUtil.MinimumExperienceForLevel(levelData.Level + 1);
			var minExpForCurrentLevel = ExperienceToLevelUtil.MinimumExperienceForLevel(levelData.Level);

			// If the next level's threshold does not exceed the current one, the method returns 0,
			// which avoids dividing by zero or producing a negative span.
			if(requiredExpForNextLevel > minExpForCurrentLevel) {
				// Progress is the fraction of the span between this level's and the next level's
				// minimum experience; for example, 150 experience with thresholds 100 and 300
				// gives 50/200 = 0.25.
				return (levelData.Experience - minExpForCurrentLevel) / ((float)requiredExpForNextLevel - minExpForCurrentLevel);
			}

			return 0;
		}
	}
}

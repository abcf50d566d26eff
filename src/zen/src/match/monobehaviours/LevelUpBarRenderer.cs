/*
 * Drives an animated experience bar and its level label. Render reads the current level, caches
 * its fill, and sets the animator's progress once the bar is active. ChallengeCompleted compares
 * the cached level with the new one. On a level-up it fills the bar to full, fires the level-up
 * trigger, resets the bar to zero and selects the new level's tray. In every case it then animates
 * up to the new fill and caches it.
 */
using System;
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.settings.playerPrefs.definitions;
using solnerex.core.util;
using UnityEngine;
using UnityEngine.UI;
using zen.src.challenges;
using zen.src.preferences;
namespace zen.src.match.monobehaviours
{
	public class LevelUpBarRenderer : MonoBehaviour
	{
		private void Awake()
		{
			this.PlayerLevel = Finder.FindOrThrow<LevelUtil>();
		}

		public void Render()
		{
			this.cachedLevel = this.PlayerLevel.GetCurrentLevel();
			this.text.text = string.Format(this.formattedLevelText, this.cachedLevel.Level.ToString(), this.cachedLevel.Title);
			this.cachedFillAmount = this.ConvertToFillAmount(this.PlayerLevel);
			CommandUtil.Execute(this.SetAnimationVariables());
		}

		public IEnumerator ChallengeCompleted()
		{
			ZenLevel newLevel = this.PlayerLevel.GetCurrentLevel();
			IEnumerator enumerator = null;
			this.XpBar.SetBool(this.ProgressingProperty, true);
			if (this.cachedLevel.Level != newLevel.Level)
			{
				enumerator = this.MoveProgressBar(this.cachedFillAmount, 1f);
				while (enumerator.MoveNext())
				{
					yield return enumerator.Current;
				}
				this.XpBar.SetTrigger(this.LeveledUpProperty);
				this.XpBar.SetFloat(this.ProgressProperty, 0f);
				this.text.text = string.Format(this.formattedLevelText, newLevel.Level.ToString(), newLevel.Title);
				this.cachedLevel = newLevel;
				this.cachedFillAmount = 0f;
				Prefs.SelectedTray.Set(newLevel.Level);
			}
			float fillAmount = this.ConvertToFillAmount(this.PlayerLevel);
			enumerator = this.MoveProgressBar(this.cachedFillAmount, fillAmount);
			while (enumerator.MoveNext())
			{
				yield return enumerator.Current;
			}
			this.XpBar.SetBool(this.ProgressingProperty, false);
			this.cachedFillAmount = fillAmount;
			yield break;
		}

		private IEnumerator SetAnimationVariables()
		{
			// Polls each frame until the bar is active in the hierarchy, and only then writes the
			// cached fill.
			while (!this.XpBar.gameObject.activeInHierarchy)
			{
				yield return null;
			}
			this.XpBar.SetFloat(this.ProgressProperty, this.cachedFillAmount);
			yield break;
		}

		private IEnumerator MoveProgressBar(float startingFillAmount, float targetFillAmount)
		{
			float startTime = Time.realtimeSinceStartup;
			// Loops only while the animator value is below the target, so a target at or below the
			// current value ends at once. The curve is read on real time since start, so the bar
			// still moves when the time scale is zero.
			while (this.XpBar.GetFloat(this.ProgressProperty) < targetFillAmount)
			{
				yield return null;
				this.XpBar.SetFloat(this.ProgressProperty, Mathf.Lerp(startingFillAmount, targetFillAmount, this.curve.Evaluate(Time.realtimeSinceStartup - startTime)));
			}
			yield break;
		}

		private float ConvertToFillAmount(LevelUtil value)
		{
			// Maps progress within a level onto the part of the bar above the level's starting
			// fill. For example, a starting fill of 0.2 with 3 of 6 challenges done gives 0.2 +
			// 0.8 × 0.5 = 0.6.
			return value.GetCurrentLevel().InitialFillPercentage + (1f - value.GetCurrentLevel().InitialFillPercentage) * (value.GetChallengesCompletedForLevel() / (float)value.GetChallengesRequiredAtCurrentLevel());
		}

		private LevelUtil PlayerLevel;

		[SerializeField]
		private Text text = null;

		[SerializeField]
		private Animator XpBar = null;

		[SerializeField]
		[LimitedCurve]
		private AnimationCurve curve = AnimationCurve.Linear(0f, 1f, 0f, 1f);

		private ZenLevel cachedLevel;

		private float cachedFillAmount;

		private readonly string LeveledUpProperty = "LevelUp";

		private readonly string ProgressingProperty = "Progressing";

		private readonly string ProgressProperty = "Progress";

		private readonly string formattedLevelText = "Level {0}: {1}";
	}
}

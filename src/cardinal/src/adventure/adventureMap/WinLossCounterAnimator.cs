/*
 * Shows the adventure win and loss counters, and optionally animates the one that changed with the
 * last match. UpdateCounters starts one coroutine per counter. Each animated coroutine waits until
 * AnimateCounterChanges clears awaitingTrigger, then waits startDelay seconds. After that it fires
 * its animator trigger and waits for the idle state. A scene fade-out sets exitRequested, which
 * skips any animation not yet started. Animating reports whether either coroutine is still
 * running.
 */
using cardinal.src.scenes.transitions;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.coroutine;
using solnerex.core.matchmaking;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.adventure.adventureMap
{
	public class WinLossCounterAnimator : HandleSceneTransition
	{
		[SerializeField]
		private Text winCounterText;
		[SerializeField]
		private Animator winBurstAnimator;
		[SerializeField]
		private Animator[] lossAnimators;
		[SerializeField]
		private float startDelay = 1.5f;
		private string effectTrigger = "WinEffect";
		private string winIdleState = "adventureWinIdle";
		private string lossIdleState = "adventureLossFilledIdle";
		/// <summary>
		/// Held true until AnimateCounterChanges runs; both animated coroutines block on it.
		/// </summary>
		public bool awaitingTrigger = true;
		/// <summary>
		/// Holds the new win count that switchCounterText writes into the label.
		/// </summary>
		private string nextDisplayedValue;
		private bool isReward;
		private MatchmakingProvider matchmaking;
		private SOLNEREXCoroutine winUpdateRoutine;
		private SOLNEREXCoroutine lossUpdateRoutine;
		private bool exitRequested;

		public void UpdateCounters(int wins, int losses, bool animate, ArenaViewedSceneCache.Result lastResult, bool isReward)
		{
			this.isReward = isReward;
			// Only the counter matching the last result animates; the other is set at once.
			winUpdateRoutine = new SOLNEREXCoroutine(this, updateWinCounter(wins, animate && lastResult == ArenaViewedSceneCache.Result.Win));
			lossUpdateRoutine = new SOLNEREXCoroutine(this, updateLossCounter(losses, animate && lastResult == ArenaViewedSceneCache.Result.Loss));
		}

		private void Start()
		{
			Finder.FindOrThrow<MatchmakingProvider>(out matchmaking);
		}

		public void AnimateCounterChanges()
		{
			awaitingTrigger = false;
		}

		private IEnumerator updateWinCounter(int newValue, bool animate)
		{
			if (!animate)
			{
				winCounterText.text = newValue.ToString();
				yield break;
			}
			// Shows the old value first. For 3 wins the label reads 2 until the burst switches it
			// to 3.
			winCounterText.text = (newValue - 1).ToString();
			while (awaitingTrigger)
			{
				yield return null;
			}
			yield return new WaitForSeconds(startDelay);
			if (!exitRequested)
			{
				nextDisplayedValue = newValue.ToString();
				winBurstAnimator.SetTrigger(effectTrigger);
				// Waits one frame so the trigger takes effect before the idle state is polled.
				// Checking at once could match the state the animator was already in.
				yield return null;
				while (!winBurstAnimator.GetCurrentAnimatorStateInfo(0).IsName(winIdleState))
				{
					yield return null;
				}
			}
		}

		private IEnumerator updateLossCounter(int newValue, bool animate)
		{
			// Fills one slot per loss, capped at the number of loss animators. With 2 losses and
			// animate set, slot 0 fills instantly and slot 1 plays the full loss animation.
			for (int i = 0; i < newValue; i++)
			{
				if (i == lossAnimators.Length)
				{
					break;
				}
				if (animate && i >= newValue - 1)
				{
					while (awaitingTrigger)
					{
						yield return null;
					}
					yield return new WaitForSeconds(startDelay);
					if (exitRequested)
					{
						yield break;
					}
					lossAnimators[i].SetTrigger("Loss");
					yield return null;
					while (!lossAnimators[i].GetCurrentAnimatorStateInfo(0).IsName(lossIdleState))
					{
						yield return null;
					}
				}
				else
				{
					lossAnimators[i].SetTrigger("LossInstant");
				}
			}
		}

		/// <summary>
		/// Writes the staged win value into the label, replacing the old count shown during the
		/// burst.
		/// </summary>
		private void switchCounterText()
		{
			winCounterText.text = nextDisplayedValue;
		}

		public bool Animating
		{
			get
			{
				if (winUpdateRoutine != null && !winUpdateRoutine.Completed)
				{
					return true;
				}
				if (lossUpdateRoutine != null && !lossUpdateRoutine.Completed)
				{
					return true;
				}
				return false;
			}
		}

		protected override IEnumerator fadeOut(SceneTransitionType targetSceneType)
		{
			// Stops any pending counter animation from starting once the scene begins fading out.
			exitRequested = true;
			yield break;
		}

		public override int FadeOutLayer => 3;
	}
}

/*
 * Drives the match-end screen through its Animator. The "Click" trigger advances or closes the
 * screen, the "LevelUpBool" parameter selects the level-up path, and layer 0 reaching the
 * "Complete" state marks the end. Animation events start the level-up fanfare and report that the
 * intro is complete. The match-end and level-up fanfare commands are kept so they can be skipped.
 * During a Scroll scene transition, fadeOut skips and then waits for "Complete", skipping again on
 * any input press.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using cardinal.src.scenes.transitions;

using solnerex.core;
using solnerex.core.commands;
using solnerex.core.input;

namespace cardinal.src.match.matchEnd
{
	public class MatchEndAnimator : HandleSceneTransition
	{
		private Animator animator;

		public PlaySFX CurrentlyPlayingFanfare;
		public PlaySFX MatchEndFanfare;
		public PlaySFX LevelupFanfare;

		public bool MatchEndFanfarePlaying = false;

		private bool levelUpFanfarePlaying = false;

		private readonly string CLICKED = "Click";
		private readonly string COMPLETE_STATE = "Complete";
		private readonly string IS_LEVEL_UP = "LevelUpBool";

		/// <summary>
		/// The Animator is looked up on first access and cached after that.
		/// </summary>
		public Animator Animator
		{
			get
			{
				if (animator == null)
				{
					animator = GetComponent<Animator>();
				}
				return animator;
			}
		}

		public bool LevelUpFanfarePlaying
		{
			get { return levelUpFanfarePlaying; }
		}

		/// <summary>
		/// Stops the match-end fanfare if it is flagged as playing, then fires Click to move the
		/// animation forward.
		/// </summary>
		private void levelUp()
		{
			if (MatchEndFanfarePlaying)
			{
				MatchEndFanfare.Skip();
				MatchEndFanfarePlaying = false;
			}

			Animator.SetTrigger(CLICKED);
		}

		/// <summary>
		/// Passing true sets the bool and also fires Click straight away. Passing false only sets
		/// the bool.
		/// </summary>
		public void SetLevelUp(bool isLevelUp)
		{
			Animator.SetBool(IS_LEVEL_UP, isLevelUp);

			if (isLevelUp)
			{
				levelUp();
			}
		}

		/// <summary>
		/// Used as an animation event in MatchEnd
		/// </summary>
		public void Event_PlayLevelupFanfare()
		{
			// A new PlaySFX replaces any earlier level-up fanfare, so later skips act on the
			// latest one.
			levelUpFanfarePlaying = true;
			LevelupFanfare = new PlaySFX("Levelup");
			CommandUtil.Execute(LevelupFanfare);
		}

		/// <summary>
		/// Skip the fanfare AND close the animation
		/// </summary>
		public void Skip()
		{
			Event_SkipFanfareIfNeeded();
			Close();
		}

		/// <summary>
		/// Close the animation without skipping fanfare (which may have already been done on levelUp)
		/// </summary>
		public void Close()
		{
			Animator.SetTrigger(CLICKED);
		}

		/// <summary>
		/// Yields each frame until layer 0 is in the "Complete" state. If that state is never
		/// reached, the coroutine keeps waiting.
		/// </summary>
		public IEnumerator CloseAndWait()
		{
			Close();

			while (!Animator.GetCurrentAnimatorStateInfo(0).IsName(COMPLETE_STATE))
			{
				yield return null;
			}
		}

		public void Event_SkipFanfareIfNeeded()
		{
			// Only fanfares that exist and have not completed are skipped, and their playing flags
			// are cleared.
			if (LevelupFanfare != null && !LevelupFanfare.Completed)
			{
				LevelupFanfare.Skip();
				levelUpFanfarePlaying = false;
			}

			if (MatchEndFanfare != null && !MatchEndFanfare.Completed)
			{
				MatchEndFanfare.Skip();
				MatchEndFanfarePlaying = false;
			}
		}



		protected override IEnumerator fadeOut(SceneTransitionType targetSceneType)
		{
			// Any other transition type returns at once without touching the animation.
			if (targetSceneType == SceneTransitionType.Scroll)
			{
				Skip();
				int loop = 0;

				InputManager input = solnerex.core.input.InputManager.Find();
				while (!Animator.GetCurrentAnimatorStateInfo(0).IsName(COMPLETE_STATE))
				{
					loop++;
					yield return null;
					// Each press while the animation is still running calls Skip again, which
					// fires Click again.
					if (input.AnyPressStarted)
					{
						Skip();
					}
				}
			}
		}

		public bool IntroComplete
		{
			get;
			private set;
		}

		/// <summary>
		/// Called by an animation event; IntroComplete is set only here.
		/// </summary>
		public void Event_IntroIsComplete()
		{
			IntroComplete = true;
		}
	}
}

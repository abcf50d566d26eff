/*
 * Shows a constellation rank through an Animator Stars integer, with Instant choosing between a
 * jump and an animated change. The returned coroutines poll each frame until an animation event
 * reports completion: StarsDone with the requested star count, or Event_FadeOutComplete. Legend
 * ranks are rejected with ArgumentException.
 */
namespace cardinal.src.ranked.renderers
{
    using System;
    using System.Collections;
    using solnerex.core.prefabs;
    using UnityEngine;

    public class DialogConstellation : DialogRank
	{
		private Animator animator;
		/// <summary>
		/// Null until the first StarsDone, so a wait cannot finish before the Animator reports.
		/// </summary>
		private int? currentStars;
		private bool fadeOutComplete;

		[Range(1, 12)]
		public int constellationNumber = 1;
		
		private void Awake()
		{
			GameObjectUtil.GetComponentOrThrow(this, out animator);
		}

		private static int GetStars(IRank rank)
		{
			if (rank.IsLegend) throw new ArgumentException("Legend Rank not supported.");
			return ((ConstellationRank)rank).Stars;
		}

		public override Coroutine AnimateTo(IRank rank)
		{
			return AnimateTo(GetStars(rank));
		}

		public override Coroutine FadeIn(IRank rank)
		{
			return FadeIn(GetStars(rank));
		}

		private void jumpTo(int stars)
		{			
			animator.SetBool("Instant", true);
			animator.SetInteger("Stars", stars);
		}

		public Coroutine AnimateTo(int stars)
		{
			animator.SetBool("Instant", false);
			animator.SetInteger("Stars", stars);

			return StartCoroutine(waitForStars(stars));
		}

		public override Coroutine FadeOut()
		{
			animator.SetTrigger("Outro");

			return StartCoroutine(waitForFadeOut());
		}

		public Coroutine FadeIn(int stars)
		{
			// FadeIn jumps instantly, yet still waits for StarsDone to report the same count.
			jumpTo(stars);	
			return StartCoroutine(waitForStars(stars));
		}

		public void StarsDone(int stars)
		{
			currentStars = stars;
		}

		public void Event_FadeOutComplete()
		{
			fadeOutComplete = true;
		}

		private IEnumerator waitForStars(int desiredStars)
		{
			while (currentStars != desiredStars || currentStars == null)
			{
				yield return null;
			}
		}

		private IEnumerator waitForFadeOut()
		{
			while (!fadeOutComplete)
			{
				yield return null;
			}
		}

		protected override uint getMetadata()
		{
			// The metadata is the constellation number, 1 to 12 per its Range.
			return Convert.ToUInt32(constellationNumber);
		}
	}
}

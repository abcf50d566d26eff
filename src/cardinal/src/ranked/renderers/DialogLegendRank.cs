/*
 * Shows a legend rank as a number in a text label. AnimateTo only rewrites the label and returns
 * null. FadeIn sets the label, fires the FadeIn trigger and waits for Event_FadeInComplete, while
 * FadeOut waits for Event_FadeOutComplete. Constellation ranks are rejected with
 * ArgumentException.
 */
namespace cardinal.src.ranked.renderers
{
    using ranked.messages;
    using System;
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;

    public class DialogLegendRank : DialogRank
	{
		[SerializeField]
		private Animator animator;

		[SerializeField]
		private Text label;

		private bool fadeInComplete;
		private bool fadeOutComplete;
		private int currentStars = -1;

		private void Awake()
		{
			// The label stays empty until a rank is shown.
			label.text = string.Empty;
		}

		protected override uint getMetadata()
		{
			// 0 keeps this prefab's metadata apart from constellation numbers, which start at 1.
			return 0;
		}

		private static LegendaryRank GetLegend(IRank rank)
		{
			if (!rank.IsLegend) throw new ArgumentException("Constellation Rank not supported.");
			return (LegendaryRank)rank;
		}

		public override Coroutine AnimateTo(IRank rank)
		{
			jumpTo(GetLegend(rank));
			return null; // jump to, nothing to wait for
		}
		
		public override Coroutine FadeIn(IRank rank)
		{
			return FadeIn(GetLegend(rank));
		}

		private void jumpTo(LegendaryRank legendRank)
		{
			label.text = legendRank.RankToNumber();
		}

		public override Coroutine FadeOut()
		{
			animator.SetTrigger("FadeOut");

			return StartCoroutine(waitForFadeOut());
		}

		public Coroutine FadeIn(LegendaryRank legendRank)
		{
			jumpTo(legendRank);
			animator.SetTrigger("FadeIn");

			return StartCoroutine(waitForFadeIn());
		}

		public void StarsDone(int stars)
		{
			currentStars = stars;
		}

		public void Event_FadeInComplete()
		{
			fadeInComplete = true;
		}

		public void Event_FadeOutComplete()
		{
			fadeOutComplete = true;
		}
		
		private IEnumerator waitForFadeIn()
		{
			while (!fadeInComplete)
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
	}
}

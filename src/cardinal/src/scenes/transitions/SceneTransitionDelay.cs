/*
 * Holds a scene transition for a set time: fadeIn waits fadeInDelay seconds and fadeOut waits
 * fadeOutDelay seconds, both in scaled Time.time. Both fades report the same serialized layer.
 */
using System.Collections;
using cardinal.src.campaign;
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.src.scenes.transitions
{
	public class SceneTransitionDelay : HandleSceneTransition
	{
		[SerializeField]
		[Range(0,9)]
		private int transitionLayer;
		[SerializeField]
		private float fadeInDelay;
		[SerializeField]
		private float fadeOutDelay;

		protected override IEnumerator fadeIn ()
		{
			// A delay of zero or less finishes without waiting a frame.
			var endTime = Time.time + fadeInDelay;
			while (Time.time < endTime)
			{
				yield return null;
			}
		}

		protected override IEnumerator fadeOut (SceneTransitionType targetSceneType)
		{
			var endTime = Time.time + fadeOutDelay;
			while (Time.time < endTime)
			{
				yield return null;
			}
		}

		public override int FadeInLayer { get { return transitionLayer; } }
		public override int FadeOutLayer { get { return transitionLayer; } }
	}
}

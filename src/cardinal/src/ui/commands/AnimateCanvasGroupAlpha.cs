/*
 * A command that moves a CanvasGroup's alpha to a target over a duration, measured with Time.time,
 * after an optional delay. The start alpha is read from the group when execution begins, unless
 * the five-argument constructor supplied one. Running goes true when execution starts and false at
 * the end, and setting it false from outside ends the loop on the next frame.
 */
using UnityEngine;
using System.Collections;
using solnerex.core.commands;


namespace cardinal.src.ui.commands
{
	public class AnimateCanvasGroupAlpha : Command
	{
		private readonly CanvasGroup canvas = null;
		private readonly float duration;
		private readonly float target;
		private readonly float startDelay;

		private readonly bool hasStartingAlpha = false;
		private readonly float startingAlpha;

		public bool Running = false;

		public AnimateCanvasGroupAlpha(CanvasGroup canvas, float duration, float startDelay, float target)
		{
			this.canvas = canvas;
			this.duration = duration;
			this.target = target;
			this.startDelay = startDelay;
		}

		public AnimateCanvasGroupAlpha( CanvasGroup canvas, float duration, float startDelay, float start, float target ) : this( canvas, duration, startDelay, target )
		{
			startingAlpha = start;
			hasStartingAlpha = true;
		}

		protected override IEnumerator execute()
		{
			Running = true;

			float start = !hasStartingAlpha ? canvas.alpha : startingAlpha;
			float time = Time.time;

			if (startDelay > 0)
			{
				yield return new WaitForSeconds(startDelay);
				// The clock restarts after the delay, so the delay is not counted as part of the
				// fade.
				time = Time.time;
			}

			while (Running == true)
			{
				// With a duration of 2 and 0.5 seconds elapsed, norm is 0.25 and alpha sits a
				// quarter of the way from start to target. The last step sets the target exactly
				// and then ends the loop.
				float norm = Mathf.Clamp01((Time.time - time) / duration);
				canvas.alpha = Mathf.Lerp(start, target, norm);
				if (norm >= 1)
				{
					Running = false;
				}
				yield return null;
			}
		}
	}
}

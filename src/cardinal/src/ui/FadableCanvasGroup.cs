/*
 * Fades the sibling CanvasGroup's alpha through AnimateCanvasGroupAlpha commands, which are either
 * run on the shared CommandExecutor or returned as an enumerator for the caller to drive. Only one
 * command is tracked, and starting a new fade sets the old one's Running to false so its loop ends
 * on its next step. Durations scale with the distance left, so fading in from alpha 0.75 with a
 * duration of 2 takes 0.5 seconds. Start assigns the canvas group and the executor, so it must run
 * before any fade.
 */
using UnityEngine;
using cardinal.src.ui.commands;
using solnerex.core.commands;

namespace cardinal.src.ui
{
	[RequireComponent(typeof(CanvasGroup))]
	public class FadableCanvasGroup : MonoBehaviour
	{
		private CanvasGroup canvasGroup = null;

		private AnimateCanvasGroupAlpha alphaCommand = null;

		private CommandExecutor executor = null;

		public float Alpha
		{
			get { return canvasGroup.alpha; }
			set { canvasGroup.alpha = value; }
		}

		private void Start()
		{
			executor = solnerex.core.Finder.FindOrThrow<CommandExecutor>();
			canvasGroup = GetComponent<CanvasGroup>();
		}

		public void FadeIn(float duration)
		{
			if (alphaCommand != null)
			{
				alphaCommand.Running = false;
				StopCoroutine(alphaCommand);
			}
			
			float adjustedDuration = duration * (1f - canvasGroup.alpha);
			alphaCommand = new AnimateCanvasGroupAlpha(canvasGroup, adjustedDuration, 0f, 1f);
			executor.Execute(alphaCommand);
		}

		public void FadeOut(float duration)
		{
			if (alphaCommand != null)
			{
				alphaCommand.Running = false;
				StopCoroutine(alphaCommand);
			}

			// Fading out from alpha 0.4 with a duration of 1 takes 0.4 seconds; from alpha 0 the
			// duration is 0.
			float adjustedDuration = duration * canvasGroup.alpha;
			alphaCommand = new AnimateCanvasGroupAlpha(canvasGroup, adjustedDuration, 0f, 0f);
			executor.Execute(alphaCommand);
		}

		/// <summary>
		/// As FadeIn, but the caller runs the fade by walking the enumerator.
		/// </summary>
		public System.Collections.IEnumerator FadeInEnumerator(float duration)
		{
			return fadeEnumerator(duration * (1f - canvasGroup.alpha), 1f);
		}

		public System.Collections.IEnumerator FadeOutEnumerator(float duration)
		{
			return fadeEnumerator(duration * canvasGroup.alpha, 0f);
		}

		/// <summary>
		/// Stops the tracked command the same way as the other fades, but returns the new one
		/// without executing it.
		/// </summary>
		private System.Collections.IEnumerator fadeEnumerator(float adjustedDuration, float target)
		{
			if (alphaCommand != null)
			{
				alphaCommand.Running = false;
				StopCoroutine(alphaCommand);
			}

			alphaCommand = new AnimateCanvasGroupAlpha(canvasGroup, adjustedDuration, 0f, target);
			return alphaCommand;
		}
	}
}

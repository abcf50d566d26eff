/*
 * Foyer scene transition that uses layer 1 for both fade directions and starts the camera fully
 * black on awake. It fades in by stepping through the camera's fade-from-black command. The Event_
 * methods only set the base class's fade completion flags.
 */
using System.Collections;
using cardinal.src.scenes.transitions;
using solnerex.core.commands;

namespace cardinal.src.foyer
{
	public class FoyerSceneTransitions : HandleSceneTransition
	{
		public override int FadeInLayer
		{
			get
			{
				return 1;
			}
		}

		public override int FadeOutLayer
		{
			get
			{
				return 1;
			}
		}

		protected override void awake()
		{
			base.awake();

			// START AT BLACK
			HydraCameraFade.JumpToBlack();
		}

		public void Event_SignalFadeInComplete()
		{
			fadeInComplete = true;
		}

		public void Event_SignalFadeOutComplete()
		{
			fadeOutComplete = true;
		}

		protected override IEnumerator fadeIn()
		{
			Command fade = HydraCameraFade.GetFadeFromBlack();

			// Each step of the fade command is yielded in turn, so the fade-in lasts exactly as
			// long as the command.
			foreach(var step in fade)
			{
				yield return step;
			}
		}
	}
}

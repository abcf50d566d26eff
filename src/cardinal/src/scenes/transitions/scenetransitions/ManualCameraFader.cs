/*
 * On fade-out, on layer 10, runs the camera fade-to-black command and waits for it to finish;
 * fade-in is not overridden.
 */
using System.Collections;
using cardinal.src.campaign;
using solnerex.core.commands;

namespace cardinal.src.scenes.transitions.scenetransitions
{
	public class ManualCameraFader : HandleSceneTransition
	{
		protected override IEnumerator fadeOut (SceneTransitionType targetSceneType)
		{
            yield return CommandUtil.Execute(HydraCameraFade.GetFadeToBlack());
		}

		public override int FadeInLayer { get { return 10; } }
		public override int FadeOutLayer { get { return 10; } }
	}
}

/*
 * Screen outro fade toward a target scene type, with a completion flag and a layer number.
 */
using System.Collections;

namespace cardinal.src.scenes
{
	public interface IHandleScreenOutroTransition
	{
		bool FadeOutComplete { get; }

		IEnumerator FadeOut(SceneTransitionType targetSceneType);

		int FadeOutLayer { get; }
	}
}

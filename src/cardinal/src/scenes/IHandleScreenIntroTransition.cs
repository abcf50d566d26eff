/*
 * Screen intro fade: a coroutine to run, a completion flag and a layer number.
 */
using System.Collections;

namespace cardinal.src.scenes
{
	public interface IHandleScreenIntroTransition
	{
		bool FadeInComplete { get; }

		IEnumerator FadeIn();

		int FadeInLayer { get; }
	}
}

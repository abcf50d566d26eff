/*
 * Landing button that stores its configured adventure mode on the AdventureProvider before running
 * the base scene transition.
 */
using System.Collections;
using cardinal.adventure;

namespace cardinal.landing
{
	public class AdventureLandingButton : LandingButton
	{
		[UnityEngine.SerializeField]
		private AdventureModes mode;

		public AdventureModes Mode
		{
			get
			{
				return mode;
			}
			set
			{
				mode = value;
			}
		}

		protected override IEnumerator sceneTransition(SceneName sceneToLoad)
		{
			AdventureProvider provider = AdventureProvider.Find();
			provider.SelectedMode = mode;
			IEnumerator baseLoad = base.sceneTransition(sceneToLoad);
			// Waits one frame after setting the mode, then forwards each step of the base
			// transition as its own.
			yield return null;
			while (baseLoad.MoveNext())
			{
				yield return baseLoad.Current;
			}
		}
	}
}

/*
 * Leaves the splash scene for NextScene after Delay seconds or at the first press or key down,
 * whichever comes first. The loadingNextScene flag lets only the first call issue the ChangeScene
 * command, so a later timer or repeated presses change nothing.
 */
using System.Collections;
using UnityEngine;
using cardinal.renderer.configData;
using solnerex.core.input;

namespace cardinal
{
    public class SplashController : MonoBehaviour
    {
		public SceneName NextScene;
		public float Delay = 3f;

		private InputManager inputMgr;
		private bool loadingNextScene = false;

        IEnumerator Start()
        {
            inputMgr = InputManager.Find();

			yield return new WaitForSeconds(Delay);
			loadNextScene();
        }

		private void Update()
		{
			if (inputMgr.AnyPressStarted || Input.anyKeyDown)
			{
				loadNextScene();
			}
		}

		private void loadNextScene()
		{
			if (!loadingNextScene)
			{
				loadingNextScene = true;
				solnerex.core.Finder.FindOrThrow<solnerex.core.commands.CommandExecutor>().Execute(new ChangeScene(NextScene));
			}
		}
	}
}

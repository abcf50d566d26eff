/*
 * Plays an intro animation while the "Main" scene loads in the background, keeping root alive
 * across the scene switch. Start holds scene activation until loading reaches 0.9, then waits each
 * frame for an initialized GameInit before triggering "Out"; transitionComplete destroys root.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using cardinal;
using solnerex.core;

public class IntroLoader : MonoBehaviour {
	private AsyncOperation op;
	public GameObject root;
	public Animator anim = null;

	IEnumerator Start () {
        if(Application.isMobilePlatform)
        {
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            // One frame at forced LandscapeLeft before AutoRotation takes over, now limited to the
            // two landscape sides.
            yield return null;

            Screen.orientation = ScreenOrientation.AutoRotation;
        }
        
		anim.SetTrigger("In");
        DontDestroyOnLoad(root);
		op = SceneManager.LoadSceneAsync("Main", LoadSceneMode.Single);
		op.allowSceneActivation = false;
		while (op.progress < 0.9f) {
			yield return null;
		}
		op.allowSceneActivation = true;

		bool sameuser = false;
		while (!sameuser) {
			GameInit gameObj = Finder.TryFind<GameInit> ();
			if(gameObj != null){
				if (gameObj.initialized){
					sameuser = true;
				}
			}
			yield return null;
		}
		anim.SetTrigger("Out");
	}

	public void transitionComplete(){
		Destroy (root);
	}
}

/*
 * Shows one tutorial prompt at a time. ShowMessage clears any earlier prompt and instantiates the
 * prefab under the root, or under the given overrides. It then starts a coroutine that polls the
 * prompt until it reports CLOSED and clears it.
 */
using System.Collections;
using solnerex.core.localization;
using UnityEngine;

namespace cardinal.src.tutorials
{
	class TutorialMessageControl : MonoBehaviour
	{
		[SerializeField]
		Transform tutorialMessageRoot;
		[SerializeField]
		AnimatedPrompt messagePrefab;
		AnimatedPrompt messageInstance;

		AnimatedPrompt.States promptState
		{
			// A missing instance counts as CLOSED, so the wait loop ends if the prompt object is
			// destroyed elsewhere.
			get { return messageInstance != null ? messageInstance.State : AnimatedPrompt.States.CLOSED; }
		}

		public bool IsShowingMessage
		{
			get { return messageInstance != null; }
		}

		public void ShowMessage(string text, bool hasVO, bool autoClose, AnimatedPrompt prefabOverride = null, Transform rootOverride = null)
		{
			Clear();

			messageInstance = GameObjectUtil.Instantiate(prefabOverride ?? messagePrefab, rootOverride ?? tutorialMessageRoot);
			messageInstance.Show(new AnimatedPrompt.Model()
				{
					Text = text,
					HasVO = hasVO,
					AutoClose = autoClose
				});

			StartCoroutine(waitForCloseThenDestroy());
		}

		IEnumerator waitForCloseThenDestroy()
		{
			while (promptState != AnimatedPrompt.States.CLOSED)
			{
				yield return null;
			}

			Clear();
		}

		public void Clear(bool stopCoroutines = true)
		{
			// By default this stops every coroutine on the component, including a pending close
			// wait.
			if (stopCoroutines)
			{
				StopAllCoroutines();
			}

			if (messageInstance != null)
			{
				messageInstance.SkipCurrentlyPlayingVO();
				Destroy(messageInstance.gameObject);
			}
		}
	}
}

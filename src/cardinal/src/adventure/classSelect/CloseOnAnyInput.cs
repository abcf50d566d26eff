/*
 * Waits for any input press, then plays the sibling AnimatedPrompt's close animation and destroys
 * its own GameObject once that finishes.
 */
using System.Collections;
using cardinal.src.tutorials;
using solnerex.core;
using solnerex.core.input;
using UnityEngine;

namespace cardinal.src.adventure.classSelect
{

	[RequireComponent(typeof(AnimatedPrompt))]
	class CloseOnAnyInput : MonoBehaviour
	{
		private InputManager input;
		private AnimatedPrompt animatedPrompt;

		void Start()
		{
			this.input = InputManager.Find();
			this.animatedPrompt = GetComponent<AnimatedPrompt>();
		}

		void Update()
		{
			if (input.AnyPressStarted)
			{
				StartCoroutine(Close());
			}

		}

		private IEnumerator Close()
		{
			// Destroy runs only after the instruction returned by CloseAndWait completes.
			yield return animatedPrompt.CloseAndWait();
			Destroy(gameObject);
		}
	}
}

/*
 * Plays configured sounds for button interaction by polling the InputManager each frame. A press
 * that hits this transform in the current frame plays the down sound and starts a coroutine that
 * plays the up sound after release, provided the button is enabled then. Entering the button plays
 * the within sound. Leaving stops that sound if it loops and plays the exit sound. The subclasses
 * only supply the enabled flag from their own button type.
 */
using solnerex.core.input;
using solnerex.core.input.ui.button.FourState;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace solnerex.core.ui.audio
{
	/// <summary>
	/// Plays sounds whenever a SOLNEREXButton or StretchButton is clicked
	/// </summary>
	[RequireComponent(typeof(SOLNEREXButton))]
	public class SOLNEREXButtonSounds : ButtonSounds
	{
		private SOLNEREXButton button;
		
		private void Awake()
		{
			this.button = GetComponent<SOLNEREXButton>();
		}
		
		protected override bool isButtonEnabled { get { return button.ButtonEnabled; } }
	}
	
	/// <summary>
	/// Plays sounds whenever a FourStateButton is clicked
	/// </summary>
	[RequireComponent(typeof(FourStateButton))]
	public class FourStateButtonSounds : ButtonSounds
	{
		private FourStateButton button;
		
		private void Awake()
		{
			this.button = GetComponent<FourStateButton>();
		}
		
		protected override bool isButtonEnabled { get { return button.ButtonEnabled; } }
	}
	
	/// <summary>
	/// Provides  generic handling for sounds played whenever a button is clicked
	/// </summary>
	public abstract class ButtonSounds : MonoBehaviour
	{
		[SerializeField]
		private string downSound;
		[SerializeField]
		private string exitSound;
		private InputManager input;
		private bool previousWithin;
		[SerializeField]
		private string upSound;
		private AudioObject withinLoop;
		[SerializeField]
		private string withinSound;
		
		public string UpSound { get { return upSound; } set { upSound = value; } }
		public string WithinSound { get { return withinSound; } set { withinSound = value; } }
	
		protected abstract bool isButtonEnabled { get; }
	
		private void Start()
		{
			this.input = solnerex.core.input.InputManager.Find();
		}
	
		private IEnumerator waitForRelease(Press press)
		{
			while (!press.Up.HasValue) yield return null;
			if (isButtonEnabled) playSound(upSound);
		}
    	
		private void handleDown(Press press)
		{
			playSound(downSound);
			StartCoroutine(waitForRelease(press));
		}
	
		private void Update()
		{
			updateWithinSounds();
			
			if (isButtonEnabled && input.AnyPressStarted)
			for (int i = 0; i < input.Presses.Count; i++)
			{
				var press = input.Presses[i];
				// Matching Down.UnscaledTime to this frame's time selects presses that began this
				// frame, so each press reaches handleDown once.
				if (press.Down.Hit != null && press.Down.UnscaledTime == Time.unscaledTime && ((ICollection<Transform>)press.Down.Hit.Value.Transforms).Contains(transform))
					handleDown(press);
			}
		}
		
		private void updateWithinSounds()
		{
			// A disabled button counts as not hovered, so disabling it under the pointer stops the
			// within sound and plays the exit sound.
			var isOver = isButtonEnabled && input.IsMouseOver(transform);
			if (isOver != previousWithin)
			{
				if (isOver) withinLoop = playSound(withinSound);
				else
				{
					stopWithin();
					playSound(exitSound);
				}
				previousWithin = isOver;
			}
		}
		
		private AudioObject playSound(string sound)
		{
			// An empty or unset sound name is skipped and returns null, so withinLoop stays null
			// when no within sound is configured.
			return string.IsNullOrEmpty(sound) ? null : AudioController.Play(sound);
		}
		
		private void OnDisable()
		{
			stopWithin();
		}
		
		private void stopWithin()
		{
			if (withinLoop != null)
			{
				if (withinLoop.audioItem.Loop != AudioItem.LoopMode.DoNotLoop) withinLoop.Stop();
				withinLoop = null;
			}
		}
    }
}

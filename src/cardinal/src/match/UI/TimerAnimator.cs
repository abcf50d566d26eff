/*
 * Drives a countdown display: BeginCountDown starts looping audio and a coroutine that each frame
 * drains an image fill and rotates a transform. stop is the shared exit path; it clears the
 * animator flag and fill, and if a countdown was running it stops the audio and coroutine, first
 * playing the timeout sound and optional prompt when remaining seconds are at or below
 * ranOutCutoff.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

using solnerex.core;
using solnerex.core.audio;

using cardinal.src.match.animations;

namespace cardinal.src.match.UI
{
	[RequireComponent( typeof( Animator ) )]
	public class TimerAnimator : MonoBehaviour
	{
		private const string ENDPULSE = "EndPulse";
		private const string TIMERACTIVE = "TimerActive";

		private Animator anim;

		private Coroutine countDownRoutine;

		[SerializeField]
		private AnimationClip timerEndAnim = null;

		[SerializeField]
		private Transform rotationRoot = null;

		[SerializeField]
		private float startRotZ = 0f;
		[SerializeField]
		private float endRotZ = -360f;

		[SerializeField]
		private Image img = null;

		[SerializeField]
		private float ranOutCutoff = 0.5f;

		[SerializeField]
		private string loopingClip = "Playmat/TimerCountdownLoop";
		[SerializeField]
		private string timeoutClip = "Playmat/TimerTimeout";

		private AudioObject loopingAudio;

		[SerializeField]
		private bool showTextPrompts = false;
		private MatchPrompts prompts;

		void Awake()
		{
			anim = GetComponent<Animator>();
			reset();
		}

		void Start()
		{
			prompts = Finder.FindOrThrow<MatchPrompts>();
		}

		public void BeginCountDown( float seconds )
		{
			stop();
			loopingAudio = AudioController.Play( loopingClip );
			countDownRoutine = StartCoroutine( countDown( seconds ) );
		}

		public void End( float secondsRemaining )
		{
			stop( secondsRemaining );
		}

		/// <summary>
		/// The default of float.MaxValue keeps the ran-out branch from firing when a new countdown
		/// replaces an old one.
		/// </summary>
		void stop( float secondsRemaining = float.MaxValue )
		{
			reset();
			if ( countDownRoutine != null )
			{
				if ( secondsRemaining <= ranOutCutoff )
				{
					ranOut();
				}
				loopingAudio.Stop();
				StopCoroutine( countDownRoutine );
				countDownRoutine = null;
			}
		}

		void ranOut()
		{
			AudioUtil.Play( timeoutClip );
			if ( showTextPrompts )
			{
				prompts.OutOfTime();
			}
		}

		void reset()
		{
			anim.SetBool( TIMERACTIVE, false );
			img.fillAmount = 0;
		}

		private IEnumerator countDown( float seconds )
		{
			if ( seconds > 0 )
			{
				if ( showTextPrompts )
				{
					prompts.HurryUp();
				}

				float endAnimComplete = timerEndAnim.length;

				anim.SetBool( TIMERACTIVE, true );
				var done = false;
				var beginTime = Time.time;
				while ( Time.time < beginTime + seconds )
				{
					var timeElapsed = Time.time - beginTime;
					// E.g. 2.5 s into a 10 s countdown gives 0.25, so fill is 0.75 and, with the
					// default angles, Z rotation is -90.
					var percentDone = timeElapsed / seconds;
					img.fillAmount = 1 - percentDone;

					rotationRoot.rotation = Quaternion.Euler( 0, 0, Mathf.Lerp( startRotZ, endRotZ, percentDone ) );

					// Fires the end pulse once, when remaining time drops below the end clip's
					// length; a 1.5 s clip on a 10 s countdown triggers it after 8.5 s.
					if ( !done && Time.time > beginTime + seconds - endAnimComplete )
					{
						done = true;
				
						anim.SetTrigger( ENDPULSE );
					}

					yield return null;
				}
			}
			reset();
		}
	}
}

using System.Collections;
using solnerex.core.localization;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.tutorials
{
	/// <summary>
	/// A tutorial message box. Show sets its text and plays the voice-over keyed by the same tag;
	/// with AutoClose it closes itself once the voice-over ends (or after missingVODelay when there
	/// is none). Closing takes closeDuration seconds (the close animation) before State is CLOSED.
	/// </summary>
	public class AnimatedPrompt : MonoBehaviour
	{
		public enum States
		{
			CLOSED,
			OPEN,
			CLOSING
		}

		public class Model
		{
			public LocalizedString Text;
			public bool HasVO;
			public bool AutoClose;
		}

		[SerializeField]
		Text label;
		[SerializeField]
		float closeDuration = 0.25f;
		[SerializeField]
		float missingVODelay = 3f;

		Model model;
		AudioObject vo;
		float autoCloseAt;
		float closedAt;

		public States State { get; private set; }

		public void Show(Model model)
		{
			this.model = model;
			if (label != null)
			{
				label.text = model.Text;
			}

			vo = null;
			if (model.HasVO && AudioController.IsValidAudioID(model.Text.Key))
			{
				vo = AudioController.Play(model.Text.Key);
			}
			autoCloseAt = Time.time + (vo == null ? missingVODelay : 0f);
			State = States.OPEN;
		}

		public void Close()
		{
			if (State != States.OPEN)
			{
				return;
			}
			State = States.CLOSING;
			closedAt = Time.time + closeDuration;
		}

		/// <summary>
		/// Closes the prompt and returns once the close animation has ended.
		/// </summary>
		public IEnumerator CloseAndWait()
		{
			Close();
			while (State != States.CLOSED)
			{
				yield return null;
			}
		}

		public void SkipCurrentlyPlayingVO()
		{
			if (vo != null)
			{
				vo.Stop();
			}
			vo = null;
		}

		void Update()
		{
			if (State == States.OPEN && model.AutoClose && (vo == null || !vo.IsPlaying()) && Time.time >= autoCloseAt)
			{
				Close();
			}
			if (State == States.CLOSING && Time.time >= closedAt)
			{
				State = States.CLOSED;
			}
		}
	}
}

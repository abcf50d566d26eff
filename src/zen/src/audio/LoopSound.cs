using UnityEngine;
using solnerex.core.audio;

namespace zen.src.audio
{
	/// <summary>
	/// Plays its sound, looped as its audio item says, when the object is enabled, until
	/// StopLooping.
	/// </summary>
	public class LoopSound : MonoBehaviour
	{
		[SerializeField]
		private string sound;

		private AudioObject playing;

		void OnEnable()
		{
			playing = AudioUtil.Play(sound, transform);
		}

		public void StopLooping()
		{
			if (playing != null)
			{
				playing.Stop();
				playing = null;
			}
		}
	}
}

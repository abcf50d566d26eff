/*
 * Wraps AudioController.Play so that it returns null instead of playing when the sound name is
 * empty or no AudioController singleton instance exists.
 */
using UnityEngine;

namespace cardinal.src.audio
{
	public static class AudioUtil

	{
		public static AudioObject Play(string sound, Transform parent = null)
		{
			AudioObject obj = null;

			if (string.IsNullOrEmpty(sound) == false && SingletonMonoBehaviour<AudioController>.Instance != null)
			{
				if (parent != null) {
					obj = AudioController.Play(sound, parent);
				} else {
					obj = AudioController.Play(sound);
				}
				
			}

			return obj;
		}

		public static AudioObject Play(string sound, Vector3 globalPosition)
		{
			AudioObject obj = null;

			if (string.IsNullOrEmpty(sound) == false && SingletonMonoBehaviour<AudioController>.Instance != null)
			{
				// Plays the sound unparented, then moves the returned object to the world
				// position.
				obj = AudioController.Play(sound);
				if (obj != null)
				{
					obj.transform.position = globalPosition;
				}
			}

			return obj;
		}
	}
}

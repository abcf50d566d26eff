/*
 * Plays the sound at the given index of a serialized list; an index outside the array throws.
 */
using UnityEngine;


using solnerex.core.audio;

namespace cardinal.src.audio
{
	public class AnimationPlaySoundByIndex : MonoBehaviour 
	{
		[SerializeField] private string[] sounds = new string[]{};

		public void PlaySound( int index )
		{
			AudioUtil.Play( sounds[index] );
		}
	}
}

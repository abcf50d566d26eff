/*
 * Component wrapper around AudioUtil.Play; a null or empty name plays nothing.
 */
using UnityEngine;

using zen.data;
using solnerex.core.audio;

namespace cardinal.src.audio
{
	public class AnimationPlaySound : MonoBehaviour 
	{
		public void PlaySound( string sound )
		{
			AudioUtil.Play( sound );
		}
	}
}

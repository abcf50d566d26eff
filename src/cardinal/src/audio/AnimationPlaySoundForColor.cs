/*
 * Picks one of eight serialized sound names by the LanternData color of the first composition on
 * the sibling RenderAnimator, then plays it.
 */
using UnityEngine;
using System.Linq;
using System;

using zen.data;
using solnerex.core.audio;

namespace cardinal.src.audio
{
	public class AnimationPlaySoundForColor : MonoBehaviour 
	{
		[SerializeField] private string White = "";
		[SerializeField] private string Blue = "";
		[SerializeField] private string Red = "";
		[SerializeField] private string Green = "";
		[SerializeField] private string Black = "";
		[SerializeField] private string Orange = "";
		[SerializeField] private string Purple = "";
		[SerializeField] private string Rainbow = "";

		public void PlaySoundForColor()
		{
			int index = ( int ) GetComponent<RenderAnimator>().Compositions.First<solnerex.core.data.composition.DataComposition>().GetOne<LanternData>().Color;
			// The color's numeric value indexes this array, so the order must match the color
			// values. A value below 0 or above 7 throws.
			AudioUtil.Play( new String[]{White,Blue,Red,Green,Black,Orange,Purple,Rainbow}[index] );
		}
	}
}

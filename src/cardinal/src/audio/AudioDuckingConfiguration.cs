/*
 * Serializable settings: a category name, a duck percent and the durations to duck down and back
 * up, exposed through properties.
 */
using UnityEngine;

namespace cardinal.src.audio
{
	[System.Serializable]
	public class AudioDuckingConfiguration 
	{
		[SerializeField]
		private string categoryName;
		[SerializeField]
		private float duckPercent;
		[SerializeField]
		public float duckDownDuration;
		[SerializeField]
		private float duckUpDuration;

		public string CategoryName
		{
			get{ return categoryName; }
			protected set{ categoryName = value; }
		}

		public float DuckPercent
		{
			get{ return duckPercent; }
			// Clamps the value to 0–1, so 1.5 is stored as 1 and -0.2 as 0. Values set through
			// serialization skip this clamp.
			set
			{ 
				duckPercent = value;

				if( duckPercent > 1f )
					duckPercent = 1f;

				if( duckPercent < 0f )
					duckPercent = 0f;
			}
		}
			
		public float DuckDownDuration
		{
			get{ return duckDownDuration; }
			set{ duckDownDuration = value; }
		}

		public float DuckUpDuration
		{
			get{ return duckUpDuration; }
			set{ duckUpDuration = value; }
		}
	}
}

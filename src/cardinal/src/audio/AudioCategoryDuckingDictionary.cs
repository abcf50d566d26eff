using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.audio
{
	/// <summary>
	/// Sits beside the audio controller and holds, by category name, how far and how fast the music
	/// ducks under a sound of that category.
	/// </summary>
	public class AudioCategoryDuckingDictionary : MonoBehaviour
	{
		[SerializeField]
		private List<AudioDuckingConfiguration> configurations = new List<AudioDuckingConfiguration>();

		/// <summary>
		/// Null when no configuration names the category.
		/// </summary>
		public AudioDuckingConfiguration GetConfiguration(AudioCategory category)
		{
			return configurations.Find(configuration => configuration.CategoryName == category.Name);
		}
	}
}

using System.Collections;
using UnityEngine;

namespace cardinal.src.movies
{
	/// <summary>
	/// Shows a movie by name, or a still image in its place. Without a movie player a movie plays
	/// nothing and ends at once.
	/// </summary>
	public class MovieRenderer : MonoBehaviour
	{
		private string movieName;
		private Texture2D staticTexture;

		public IEnumerator Load(string movieName)
		{
			this.movieName = movieName;
			yield break;
		}

		public IEnumerator Play(bool loop)
		{
			Debug.Log("Movie " + movieName + " ended" + (staticTexture != null ? " over its still image" : ""));
			yield break;
		}

		public void DisplayStaticTexture(Texture2D texture)
		{
			staticTexture = texture;
		}
	}
}

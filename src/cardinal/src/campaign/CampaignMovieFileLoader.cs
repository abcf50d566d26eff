/*
 * Drives the MovieRenderer on the same object and an animator-controlled panel around it, exposing
 * coroutines that other code yields on. The Event_Open and Event_Closed animation events set
 * visiblyClosed, and CloseAndWait, ReopenEnumerator and playMovie poll it each frame.
 * ReopenEnumerator can also wait for LoadMovie to finish. PlayMovie stops every background audio
 * channel before returning playback as a Command.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.audio;
using solnerex.core.audio.components;
using solnerex.core.commands;
using UnityEngine;

namespace cardinal.src.campaign
{
	[RequireComponent(typeof(src.movies.MovieRenderer))]
	public class CampaignMovieFileLoader : MonoBehaviour
	{
		#region Wrapper functions for Unity Event System
		[SerializeField] private Animator animator;

		private src.movies.MovieRenderer movie;
		/// <summary>
		/// Starts true, so a waiting reopen issued before any LoadMovie stays closed until a load
		/// completes.
		/// </summary>
		private bool loadingMovie = true;
		/// <summary>
		/// Starts true, so the first playMovie always asks the panel to reopen.
		/// </summary>
		private bool visiblyClosed = true;

		void Awake()
		{
			this.GetComponentOrThrow(out movie);
		}

		public IEnumerator LoadMovie(string movieName)
		{
			if (!string.IsNullOrEmpty(movieName))
			{
				loadingMovie = true;
				yield return movie.Load(movieName);
				loadingMovie = false;
			}
			else
			{
				Debug.LogError("No movie name was supplied! Movie name received: " + movieName);
			}
		}

		public Command PlayMovie()
		{
			var backgroundAudio = Finder.FindOrThrow<BackgroundAudio>();
			foreach (var channel in backgroundAudio.GetChannels())
			{
				channel.Stop();
			}

			return playMovie().AsCommand();
		}

		IEnumerator playMovie()
		{
			if (visiblyClosed)
			{
				// Reopen waits for any load in progress, then the loop below waits for the
				// Event_Open animation event before playback starts.
				Reopen();
				while (visiblyClosed) yield return null;
			}
			yield return movie.Play(false);
		}

		public void Event_Closed()
		{
			visiblyClosed = true;
		}

		public void Event_Open()
		{
			visiblyClosed = false;
		}

		public void Close()
		{
			// Only requests the close animation; visiblyClosed changes when the animation raises
			// Event_Closed.
			animator.SetBool("Open", false);
		}

		public IEnumerator CloseAndWait()
		{
			Close();
			while (!visiblyClosed) yield return null;
		}

		public void Reopen(bool waitForToLoad = true)
		{
			StartCoroutine(ReopenEnumerator(waitForToLoad));
		}

		public IEnumerator ReopenEnumerator(bool waitForToLoad = true)
		{
			if (waitForToLoad)
			{
				while(loadingMovie)
				{
					yield return null;
				}
			}
			animator.SetBool("Open", true);
		}
			
		#endregion
	}
}

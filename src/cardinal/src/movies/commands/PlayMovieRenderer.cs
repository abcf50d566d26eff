/*
 * Finds the scene's MovieRenderer, steps through its Load and Play coroutines one yield at a time,
 * and stops early once Skip sets skipped.
 */
using System.Collections;
using cardinal.src.campaign.cinemas;
using solnerex.core;
using solnerex.core.commands;

namespace cardinal.src.movies.commands
{
	/// <summary>
	/// Plays the named movie on the scene's movie renderer, with the skip button shown if asked.
	/// </summary>
	public class PlayMovieRenderer : Command
	{
		private readonly string movieName;
		private readonly bool loadMovie;
		private readonly bool displaySkipButton;

		private bool skipped;

		public PlayMovieRenderer(string movieName, Transcript transcript, bool loadMovie = true, bool displaySkipButton = true)
		{
			this.movieName = movieName;
			this.loadMovie = loadMovie;
			this.displaySkipButton = displaySkipButton;
		}

		protected override IEnumerator execute()
		{
			var movie = Finder.FindOrThrow<MovieRenderer>();
			if (loadMovie)
			{
				var load = movie.Load(movieName);
				while (load.MoveNext())
					yield return load.Current;
			}
			if (displaySkipButton)
				DisplaySkipButton();

			var play = movie.Play(false);
			// skipped is checked before each step, so after Skip the command ends the next time
			// the loop resumes, leaving Play's remaining steps unrun.
			while (!skipped && play.MoveNext())
				yield return play.Current;
		}

		public void DisplaySkipButton()
		{
			// With no skip button in the scene, none is shown and the movie plays unskippable.
			var button = Finder.TryFind<SkipCampaignMovieButton>();
			if (button != null)
				button.DisplayButton(this, this);
		}

		public void Skip()
		{
			skipped = true;
		}
	}
}

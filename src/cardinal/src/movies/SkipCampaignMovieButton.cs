using System.Collections;
using cardinal.src.movies.commands;
using cardinal.src.ui;
using solnerex.core.commands;
using UnityEngine;

namespace cardinal.src.movies
{
	/// <summary>
	/// Skip campaign movie button.
	/// </summary>
	[RequireComponent(typeof(FadableCanvasGroup))]
	[RequireComponent(typeof(CanvasGroup))] //Required to toggle raycast blockers
	public class SkipCampaignMovieButton : MonoBehaviour
	{
		private FadableCanvasGroup fadeCanvas;
		private CanvasGroup canvasGroup;
		
		private PlayMovieRenderer movieRendererCommand;

		private bool displayed;

		[SerializeField]
		private float fadeInDuration = 0.4f;

		private void Awake()
		{
			fadeCanvas = GetComponent<FadableCanvasGroup>();
			canvasGroup = GetComponent<CanvasGroup>();
		}

		public void DisplayButton(Command playMovieCommand, PlayMovieRenderer movieRendererCommand)
		{
			displayed = true;
			this.movieRendererCommand = movieRendererCommand;
			
			fadeCanvas.FadeIn(fadeInDuration);
			canvasGroup.interactable = true;
			canvasGroup.blocksRaycasts = true;

			StartCoroutine(waitForMovieThenFadeOut(playMovieCommand));
		}

		private IEnumerator waitForMovieThenFadeOut(Command playMovieCommand)
		{
			while (playMovieCommand.Completed == false)
			{
				yield return null;
			}

			if (displayed)
			{
				Event_HideButton();
			}
		}

		public void Event_SkipFullMovie()
		{
			if (movieRendererCommand != null)
			{
				if (displayed)
				{
					Event_HideButton();
				}
				
				movieRendererCommand.Skip();
			}
		}

		public void Event_HideButton()
		{
			displayed = false;
			canvasGroup.interactable = false;
			canvasGroup.blocksRaycasts = false;
			fadeCanvas.FadeOut(fadeInDuration);
		}
	}
}

using System.Collections;
using cardinal.src.account;
using cardinal.src.campaign.cinemas;
using cardinal.src.campaign.commands;
using cardinal.cards.data;
using cardinal.src.match.commands.rewards;
using cardinal.src.movies;
using cardinal.src.movies.commands;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.progression;

namespace cardinal.src.campaign.cinemas.commands
{
	/// <summary>
	/// This command determines the correct cinema transcript that corresponds to the last played scenario.
	/// If it exists, it results in two voiceover transcripts being played: a "pre-game" transcript, followed by a
	/// "post-game" transcript, if needed.  If there is only one of these two transcripts (pre-game or post-game), that
	/// transcript will be played.
	/// </summary>
	public class ResolveScenarioMovie : Command
	{
		private readonly ScenarioComponent scenario;

		public ResolveScenarioMovie(ScenarioComponent scenario)
		{
			this.scenario = scenario;
		}

		protected override IEnumerator execute()
		{
			// The scenario's card image name is also the transcript and movie key.
			CardImageData cardImageData = scenario.GetOne<CardImageData>();
			var scenarioName = cardImageData.Image;
			var chapter = Chapter.LoadFromResources(scenarioName);
			if (chapter != null)
			{
				//The campaign map for this chapter won't open until the pregame and postgame transcripts are complete

				Command acknowledgeScenario = new CampaignMovieNodeCompleteNotifier(scenario);
				{
					//Playing the chapter "Pre-Game" transcript this episode
					var playMovie = new ChangeScene(SceneName.Movie)
						.ThenParallel(new PlayMovieRenderer(scenarioName, chapter.PreGame, true, true), acknowledgeScenario);
					while (playMovie.MoveNext())
						yield return playMovie.Current;
				}

				IEnumerator postMovieActions = null;
				AccountComponent account = Finder.FindOrThrow<AccountProvider>().Account;
				{
					CampaignChoiceOfferData offerData = account.GetOne<CampaignChoiceOfferData>();
					// A pending choice offer takes priority over both the shared post-game and
					// stored-choice transcripts.
					if (offerData.Value != null)
					{
						Finder.FindOrThrow<StaticMovieImageLoader>().SetImage(scenarioName);
						// The chosen index picks both the movie name and the PostChoice entry, so
						// the array must hold an entry for every choice index.
						postMovieActions = postMovieActions.Then(new ShowCampaignChoiceMoment(offerData.Value, null, false).Then(choice => new PlayMovieRenderer(scenarioName + Chapter.POSTMATCH_PATH_TAG + choice.ChoiceIndex, chapter.PostChoice[choice.ChoiceIndex], true, true)));
					}
					//If theres no choice, there may be an old style post game transcript or a choice post game transcript
					/*
					 * While there's no situation where a chapter should meet the criteria of having both a shared post game after the choice, and two different post choice transcripts one based on the
					 * player having a Light/Dark world selection
					 * */
					else if (chapter.PostGame != null)
					{
						// Changes back to the movie scene before playing the post-game transcript.
						postMovieActions = postMovieActions.Then(new ChangeScene(SceneName.Movie))
						.Then(new PlayMovieRenderer(scenarioName + Chapter.POSTMATCH_PATH_TAG, chapter.PostGame, true, true));
					}
					else if (chapter.PostChoice != null)
					{
						//An old chapter with post choice movies but no choice on offer plays the movie of the stored choice
						int index = account.GetOne<StoryChoicesData>().GetChoiceIndex(scenario.ScenarioID);
						// Replays the stored choice; the index must lie within PostChoice. Unlike
						// the other branches, this one passes false as the first flag and does not
						// change scene first.
						postMovieActions = new PlayMovieRenderer(scenarioName + Chapter.POSTMATCH_PATH_TAG + index, chapter.PostChoice[index], false, true);
					}

					if (postMovieActions != null)
					{
						var actions = postMovieActions.AsCommand();
						foreach (var step in actions)
							yield return step;
					}
				}
			}
		}
	}
}

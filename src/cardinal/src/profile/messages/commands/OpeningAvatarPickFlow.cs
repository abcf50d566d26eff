/*
 * Runs the opening story sequence: it selects the first campaign scenario, plays its pre-game
 * movie, shows the avatar picker if the account has none, then plays the post-match movie and
 * either starts the next scenario's match or returns to the campaign scene. The steps are chained
 * with Then into a single enumerator run by CommandUtil.Execute.
 */
using cardinal.cards.data;
using cardinal.preferences;
using cardinal.src.account;
using cardinal.src.campaign;
using cardinal.src.campaign.cinemas;
using cardinal.src.campaign.commands;
using cardinal.src.campaign.data;
using cardinal.src.deck.selection;
using cardinal.src.matchMaking.commands;
using cardinal.src.movies.commands;
using cardinal.src.stories.data;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.deck;
using solnerex.core.matchmaking;
using solnerex.core.progression;
using System.Collections;

namespace cardinal.src.profile.messages.commands {
    public class OpeningAvatarPickFlow : Command
    {
        public OpeningAvatarPickFlow() { }

        protected override IEnumerator execute() {
            var campaign = CampaignProvider.Find();
            // The scenario's image name doubles as the movie name and the resource name of its
            // chapter transcript.
            var startingScenario = campaign.ScenarioAtIndex(0, 0, 0);
            campaign.Selected = startingScenario;
            string scenarioName = startingScenario.GetOne<CardImageData>().Image;
            Chapter transcript = Chapter.LoadFromResources(scenarioName);

            // Plays the post-match movie while notifying completion of the starting scenario, then
            // continues with scenario (0, 0, 1).
            IEnumerator postAvatarSelect = new ChangeScene(SceneName.Movie)
                .Then(
                    new ExecuteParallel(
                        new PlayMovieRenderer(scenarioName + "_PostMatch", transcript.PostGame),
                        new CampaignMovieNodeCompleteNotifier(startingScenario)
                    )
                )
                .Then(FlowPostMovie(campaign.ScenarioAtIndex(0, 0, 1)));

            IEnumerator playOpening = new ChangeScene(SceneName.Movie)
                .Then(new PlayMovieRenderer(scenarioName, transcript.PreGame));

            // With no selected avatar the picker is shown and the post-avatar steps follow,
            // conditioned on its AvatarSelected; otherwise they follow the opening movie directly.
            if (Finder.FindOrThrow<AccountProvider>().Account.GetOne<AccountAvatarData>().SelectedAvatarId == null) {
                playOpening = playOpening.Then(
                    new ShowAvatarPickerCommand(true)
                        .Then(
                            select => select.AvatarSelected,
                            postAvatarSelect
                        )
                );
            }
            else {
                playOpening = playOpening.Then(postAvatarSelect);
            }

            yield return CommandUtil.Execute(playOpening);
        }

        private IEnumerator FlowPostMovie(ScenarioComponent scenario) {
            // Clearing the preference before matchmaking makes the autoplay happen only once.
            if ((bool)Prefs.AutoplayFirstStoryMatch) {
                Prefs.AutoplayFirstStoryMatch.Set(false);
                var matchMaking = Finder.FindOrThrow<MatchmakingProvider>();

                var provider = Finder.FindOrThrow<CampaignProvider>();
                // The deck comes from the campaign's auto-selected deck in Story mode and is
                // converted to a serializable deck for the match.
                var deckModel = DeckSelectModel.Create(DeckSelectMode.Story, provider.GetAutoSelectedDeck(), null);
                SerializableDeck selectedDeck = deckModel.GetOne<SelectedDeckData>().Selected.ToSerializableDeck();

                // A match is started only when matchmaking has no current match; otherwise this
                // flow ends without changing scene.
                if (matchMaking.Current == null) {
                    yield return new MoveToMatch(matchMaking, scenario, selectedDeck, true);
                }
            }
            else {
                // Without the autoplay preference, the flow returns to the campaign scene.
                yield return new ChangeScene(SceneName.Campaign);
            }
        }
    }
}

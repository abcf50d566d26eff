/*
 * Looks up a pending card level-up offer and a pending campaign choice on the account, and chains
 * the screens needed to present them into one sequence that runs at the end. The level-up reward
 * display comes first, then the story choice, which plays a scenario movie, a post-game cinema
 * followed by the choice dialog, or the bare choice dialog. DidChangeScene tells the caller
 * whether any queued step may have left the current scene.
 */
using cardinal.src.account;
using cardinal.src.rewards.commands;
using cardinal.src.rewards.data;
using cardinal.src.rewards.rendering;
using cardinal.src.campaign.cinemas;
using cardinal.src.campaign.cinemas.commands;
using cardinal.src.movies.commands;
using cardinal.cards.data;
using hydra.products;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.ids;
using solnerex.core.progression;
using hydra.campaign.messages.incoming;
using System.Collections;
using System.Collections.Generic;
using solnerex.core.data.providers;
using cardinal.data;

namespace cardinal.src.match.commands.rewards
{
    public class ShowProgressionOffersIfNeeded : Command
    {
        bool showLevelUpRewards;
        bool showStoryChoice;

        public ShowProgressionOffersIfNeeded(bool showLevelUpRewards = true, bool showStoryChoice = true)
        {
            this.showLevelUpRewards = showLevelUpRewards;
            this.showStoryChoice = showStoryChoice;
        }

        public bool DidChangeScene { get; private set; }

        protected override IEnumerator execute()
        {
            // Reset at the start so a reused command does not report an earlier run.
            DidChangeScene = false;

            AccountComponent account = Finder.FindOrThrow<AccountProvider>().Account;

            CardProgressionOfferData cardProgressionOffer = account.GetOne<CardProgressionOfferData>();

            CampaignChoiceMoment choice = account.GetOne<CampaignChoiceOfferData>().Value;

            IEnumerator extra = null;

            if (showLevelUpRewards && cardProgressionOffer.Offer != null)
            {
                // A single reward of amount 1 and type LevelUp carries the serialized offer and is
                // wrapped in a batch with the level-up stinger.
                LevelUpReward reward = new LevelUpReward()
                {
                    CardProgressionOffer = cardProgressionOffer.SerializedOffer,
                    RewardAmount = 1,
                    RewardType = "LevelUp"
                };

                RewardBatch batch = new RewardBatch()
                {
                    Stinger = new GenericRewardsStinger("RewardsStinger.LevelUpRewards"),
                    Rewards = new List<RewardComponent>()
                    {
                        RewardComponent.Create(reward)
                    }.AsReadOnly()
                };

                extra = extra.Then(new DisplayRewards(new RewardsModel(batch)));
                DidChangeScene = true;
            }

            if (showStoryChoice && choice != null)
            {
                Scenarios scenarios = Finder.FindOrThrow<Scenarios>();

                ScenarioComponent scenario;
                CardImageData image;
                // The cinema path needs the choice's scenario to exist in Scenarios and to carry
                // an image; the image name is also the chapter resource that gets loaded.
                if (choice != null && choice.ScenarioID != null && scenarios.All.TryGetValue(choice.ScenarioID, out scenario) &&
                    scenario.TryGetOne<CardImageData>(out image))
                {
                    Chapter ch = Chapter.LoadFromResources(image.Image);

                    // If the chapter cannot be loaded, nothing is queued for the choice and
                    // DidChangeScene keeps whatever the level-up step set.
                    if (ch != null)
                    {
                        // Movie scenarios resolve through ResolveScenarioMovie; others switch to
                        // the cinema scene, play the chapter's post-game transcript cached under
                        // the image name plus _PostMatch, then show the choice with the chapter's
                        // post-choice transcripts.
                        if (scenario.GetOne<ScenarioTypeData>().IsMovieScene())
                        {
                            extra = extra.Then(new ResolveScenarioMovie(scenario));
                            DidChangeScene = true;
                        }
                        else
                        {
                            string cacheKey = image.Image + "_PostMatch";
                            extra = extra.Then(new ChangeScene(SceneName.ScrollCinema))
                                        .Then(new PlayMovieRenderer(cacheKey, ch.PostGame, false, true))
                                        .Then(new ShowCampaignChoiceMoment(choice, ch.PostChoice));
                            DidChangeScene = true;
                        }
                    }
                }
                else
                {
                    // Without a scenario image, the dialog is shown over the current scene, so
                    // DidChangeScene is not set here.
                    extra = extra.Then(new ShowCampaignChoiceMoment(choice));
                }
            }
            // extra stays null when neither offer applies, and the command then finishes without
            // yielding.
            if(extra != null)
            {
                yield return extra;
            }
        }
    }
}

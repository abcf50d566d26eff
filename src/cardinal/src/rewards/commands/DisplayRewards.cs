/*
 * Command that shows a rewards model. It first steps a ChangeScene to the rewards scene and yields
 * each step, so this command waits for the scene switch to finish. It then finds the scene's
 * RewardController, waits for it to play the model, and finally runs the promo-code command for
 * the same model.
 */
using System.Collections;
using cardinal.src.campaign.messages.outgoing;
using cardinal.src.crossMarketing.commands;
using cardinal.src.rewards.rendering;
using solnerex.core;
using solnerex.core.commands;

namespace cardinal.src.rewards.commands
{
    public class DisplayRewards : Command
    {
        private readonly RewardsModel model;

        public DisplayRewards(RewardsModel model)
        {
            this.model = model;
        }

        protected override IEnumerator execute()
        {
            //Just add the extra changescene to make extra sure you're on the rewards scene!
            ChangeScene sceneChange = new ChangeScene(SceneName.Rewards);
            while (sceneChange.MoveNext())
            {
                yield return sceneChange.Current;
            }

            // FindOrThrow throws when the loaded scene has no RewardController, and that ends the
            // command before anything plays.
            RewardController controller = Finder.FindOrThrow<RewardController>();
            yield return controller.Play(model);
            yield return new ShowRewardPromoCodesIfNeeded(model);
        }
    }
}

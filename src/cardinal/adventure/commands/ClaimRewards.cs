/*
 * Claims the rewards of a finished adventure and returns to the adventure scene. When there are
 * chests, it switches to the rewards scene, starts an end-of-arena voiceover, sends the claim and
 * plays the chest animation. It then waits, showing a spinner only if needed, for the server's
 * DraftEnded for this draft. With no chests it goes straight back to the adventure scene and sends
 * no claim.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using cardinal.src.scenes;
using cardinal.src.rewards.data;
using solnerex.core.matchmaking;
using hydra.adventure.messages.outgoing;
using solnerex.core.session;
using UnityEngine;
using cardinal.src.rewards.rendering;
using hydra.adventure.messages;
using cardinal.src.ui.commands;
using solnerex.core.draft.messages.incoming;
using solnerex.core.draft;
using solnerex.core.draft.messages.outgoing;

namespace cardinal.adventure.commands
{
    public class ClaimRewards : Command
    {
        private readonly AdventureModel model;
        private SceneChangeEndorser sceneChangeEndorser;
        private LogoutEndorser logoutEndorser;
        private bool resigned;
        private DraftEntryID waitingOnDraftID;
        private PlayVoiceover playArenaRewardsVO;

        public ClaimRewards(AdventureModel model, bool resigned = false)
        {
            this.model = model;
            this.resigned = resigned;
            sceneChangeEndorser = Finder.FindOrThrow<SceneChangeEndorser>();
            logoutEndorser = Finder.FindOrThrow<LogoutEndorser>();
            UnityEngine.Debug.Log("Constructing Claim Rewards: Resigned " + resigned + " Model: " + model);
        }

        protected override IEnumerator execute()
        {
            UnityEngine.Debug.Log("Executing Claiming Rewards " + model);
            var executor = Finder.FindOrThrow<CommandExecutor>();
			// RewardsModel is read without a null check, so the model must already hold rewards
			// when this runs.
			if (model.RewardsModel.Chests.HasValue)
			{
			    var session = Finder.FindOrThrow<SessionProvider>();
                yield return CommandUtil.Execute(new ChangeScene(SceneName.Rewards, null, false, true));

                playArenaRewardsVO = new PlayVoiceover(getVOFromWins());
                Finder.FindOrThrow<CommandExecutor>().Execute(playArenaRewardsVO);

			    // The listener is added before the claim is written, so a DraftEnded that arrives
			    // during the animation is not missed.
			    session.AddListener<DraftEnded>(draftEnded);
			    {
						var rewards = Finder.FindOrThrow<RewardController>();
						var rewardsModel = new RewardsModel(model.RewardsModel.Chests.Value, false);
						// Set before the write; draftEnded clears it when the matching message
						// arrives.
						waitingOnDraftID = model.DraftEntryID;
                        session.Write(new ClaimDraftRewards(waitingOnDraftID));
			    		yield return rewards.Play(rewardsModel);
			  }
			    
				// If the reply already came during the animation, the spinner is skipped.
				if (waitingOnDraftID != null)
				{
                    var spinner = new ShowSpinner(0.0f);
				    executor.Execute(spinner);
					// Polls each frame with no timeout; both callers in this code wrap the command
					// with InterruptOnDisconnect.
					while (waitingOnDraftID != null)
					{
						yield return null;
					}

				    yield return spinner.CloseAndWait();
				}
				session.RemoveListener<DraftEnded>(draftEnded);
			}
			yield return executor.Execute(new ChangeScene(SceneName.Adventure));
        }

        /// <summary>
        /// Picks a voiceover tier. An unbeaten run with at least one win gives 4; otherwise five or
        /// more wins give 3, two to four give 2, and fewer give 1. For example, 6 wins and 1 loss
        /// gives Arena_End_3, while Chaos with 2 wins and 0 losses gives Chaos_Arena_End_4.
        /// </summary>
        private string getVOFromWins()
        {
            string wins = "1";
            if (model.Losses == 0 && model.Wins > 0)
            {
                wins = "4";
            }
            else if (model.Wins >= 5)
            {
                wins = "3";
            }
            else if (model.Wins >= 2)
            {
                wins = "2";
            }
            else
            {
                wins = "1";
            }

            return string.Format("{0}Arena_End_{1}", (model.Mode == AdventureModes.Chaos ? "Chaos_" : string.Empty), wins);
        }

        private void draftEnded(DraftEnded msg)
        {
            // Ignores DraftEnded for other drafts and any that arrive once the wait is over.
            if (waitingOnDraftID != null && msg.InstanceID == waitingOnDraftID)
            {
                waitingOnDraftID = null;
            }
        }
    }
}

using System.Collections;
using cardinal.src.match.matchEnd;
using hydra.campaign.messages.incoming;
using solnerex.core;
using solnerex.core.commands;

namespace cardinal.src.match.matchEnd.Commands
{
	internal class ShowPvPRewardProgressAnimator : Command
	{
        private PvPRewardProgress progress;

        public ShowPvPRewardProgressAnimator(PvPRewardProgress progress)
		{
			this.progress = progress;
		}

        protected override IEnumerator execute()
        {
            var progressAnimator = Finder.FindOrThrow<MatchEndPvPRewardProgressAnimator>();
            progressAnimator.ShowProgress(progress);

            while (progressAnimator.Finished == false)
            {
                yield return null;  
            }
        }
	}
}

/*
 * Holds the fade-in on layer 4 until the campaign's blocking intro command completes; if there is
 * no such command, it finishes at once.
 */
using System.Collections;
using cardinal.src.campaign.data;

namespace cardinal.src.scenes.transitions.scenetransitions
{
    public class CampaignHandleIntroTransition : HandleSceneTransition
    {
        public override int FadeInLayer { get { return 4; } }
        public override int FadeOutLayer { get { return 4; } }

        protected override IEnumerator fadeIn()
        {
            CampaignProvider campaign = CampaignProvider.Find();
			var introCommand = campaign.GetBlockingIntroCommand();
			while (introCommand != null && !introCommand.Completed)
			{
				yield return null;
			}
		}
    }
}

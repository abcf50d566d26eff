using UnityEngine;
using cardinal.src.account;

namespace cardinal.src.campaign.ui
{
    /// <summary>
    /// An object behaviour that enables or disables a "In Progress" pip based on if the campaign has been completed.
    /// This works on a game object in the map scene in MonoGraph.
    /// </summary>
    public class SetCampaignInProgressPipActiveFromComplete : MonoBehaviour
    {
        [SerializeField]
        private GameObject inprogressPip;

        private CampaignAccountData campaignAccountData;
        private cardinal.src.stories.Stories storiesData;
        private solnerex.core.switchboard.FeatureSwitchboard bulwark;

        private ulong cachedAccountDataVersion;
        private ulong cachedStoriesDataVersion;
        private ulong bulwarkVersion;


        // Use this for initialization
        private void Start()
        {
            campaignAccountData = solnerex.core.Finder.FindOrThrow<solnerex.core.account.AccountProvider>().Account.GetOne<CampaignAccountData>();
            solnerex.core.Finder.FindOrThrow(out storiesData);
            solnerex.core.Finder.FindOrThrow(out bulwark);
        }

        // Update is called once per frame
        private void Update()
        {
            // Skips updates until every source has been found.
            if (campaignAccountData == null || storiesData == null || bulwark == null)
                return;

            // The pip is recomputed only when one of the three versions changes, not every frame.
            if (cachedAccountDataVersion != campaignAccountData.Version || cachedStoriesDataVersion != storiesData.Version || bulwarkVersion != bulwark.Version)
            {
                cachedAccountDataVersion = campaignAccountData.Version;
                cachedStoriesDataVersion = storiesData.Version;
                bulwarkVersion = bulwark.Version;
                // Active while the campaign is unfinished or any story is in progress, and only if
                // the StorySelect switch is open.
                bool active = !campaignAccountData.HasCompletedCampaign || storiesData.AnyStoryInProgress;
                if (active)
                {
                    active = bulwark.GetStatus("StorySelect").Open;
                }
                inprogressPip.SetActive(active);
            }
        }
    }
}

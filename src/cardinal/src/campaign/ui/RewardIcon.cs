using solnerex.core;
using solnerex.core.progression;

namespace cardinal.src.campaign.ui
{
    /// <summary>
    /// Keeps its object active only while the subscribed scenario is not completed, checking again
    /// each time dirtyUpdate runs.
    /// </summary>
    class RewardIcon : VersionedSubscriber<ScenarioComponent>
    {
        public RewardIcon() { }

        protected override void dirtyUpdate()
        {
            gameObject.SetActive(!model.Completed);
        }
    }
}

/*
 * A command that first resets the campaign configuration conditions. For a scenario that is not
 * yet completed, it sends an activate-signpost message with the scenario ID and waits for a
 * ScenarioDiff. It then moves the campaign to the adjacent scenario and sets the flag to preserve
 * the selection.
 */
using System.Collections;
using cardinal.src.campaign.data;
using core.campaign.messages.incoming;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.progression;
using solnerex.core.session;

namespace cardinal.src.campaign.commands
{
    internal class CampaignMovieNodeCompleteNotifier : Command
    {
        private readonly ScenarioComponent scenario;
        private bool waitingForDiff = true;

        public CampaignMovieNodeCompleteNotifier(ScenarioComponent scenario)
        {
            this.scenario = scenario;
        }

        protected override IEnumerator execute()
        {
            SessionProvider session = Finder.FindOrThrow<SessionProvider>();
            CampaignProvider campaign = session.GetComponent<CampaignProvider>();

            campaign.ResetCampaignConfigurationConditions();

            // A completed scenario skips the round trip and moves on at once.
            if (!scenario.Completed)
            {
                // The listener is added before the write, so a reply that arrives straight after
                // sending still ends the wait. Any ScenarioDiff ends it, whichever scenario it
                // concerns.
                session.AddListener<ScenarioDiff>(scenarioUpdated);
                session.Write(new hydra.campaign.messages.outgoing.HydraCampaignActivateSignpost(scenario.ScenarioID));
                // Yields once per frame with no limit, so the command keeps running until a diff
                // arrives.
                while (waitingForDiff)
                {
                    yield return null;
                }
                session.RemoveListener<ScenarioDiff>(scenarioUpdated);
            }

            campaign.MoveToAdjacentScenario(scenario);
            campaign.PreserveSelectedScenario = true;
        }

        private void scenarioUpdated(ScenarioDiff msg)
        {
            waitingForDiff = false;
        }
    }
}

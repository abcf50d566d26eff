/*
 * Wraps a scenario for chapter-select display. It looks up the title, subtitle and post-completion
 * text attributes once at construction and records then whether the scenario is a movie or rewards
 * scene. Availability and completion are forwarded live from the scenario. The version sums its
 * own, the scenario's and the three attributes' versions, so subscribers refresh when any of them
 * changes. Highlight state and chapter indices are worked out from the campaign provider on each
 * read.
 */
using cardinal.src.campaign.data;
using solnerex.core;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.progression;
using hydra.attributes;

namespace hydra.campaign
{
    public class CampaignScenarioDisplayComponent : VersionedDataComponent
    {
        private ScenarioChapterData chapterData;
        public readonly bool isMovie;
        public readonly bool isReward;

        private readonly IAttribute<LocalizableText> titleAttr;
        private readonly IAttribute<LocalizableText> subtitleAttr;
        private readonly IAttribute<LocalizableText> postCompletionAttr;

        private ScenarioComponent scenario;

        public CampaignScenarioDisplayComponent(ScenarioComponent scenario)
        {
            ReadOnlyAttributes scenarioAttributes = scenario;

            this.scenario = scenario;
            chapterData = new ScenarioChapterData();
            // These two flags are fixed at construction and do not follow later attribute changes.
            isMovie = CampaignProvider.IsMovieScene(scenario);
            isReward = CampaignProvider.IsRewardsScene(scenario);

            titleAttr = scenarioAttributes.GetAttribute<LocalizableText>(HydraAttributes.Name);
            subtitleAttr = scenarioAttributes.GetAttribute<LocalizableText>(HydraAttributes.HydraSubtitle);
            postCompletionAttr = scenarioAttributes.GetAttribute<LocalizableText>(HydraAttributes.HydraPostCompletionDescription);
        }

        public string Title
        {
            get { return titleAttr.Value.DisplayText; }
        }

        public string Subtitle
        {
            // Returns an empty string when the attribute, its value or its display text is null or
            // empty. Title and PostCompletionDescription read their values without this check.
            get { if (subtitleAttr == null || subtitleAttr.Value == null || string.IsNullOrEmpty(subtitleAttr.Value.DisplayText)) return string.Empty; return subtitleAttr.Value.DisplayText; }
        }

        public string PostCompletionDescription
        {
            get { return postCompletionAttr.Value.DisplayText; }
        }

        public override ulong Version
        {
            get { return base.Version + scenario.Version + titleAttr.Version + subtitleAttr.Version + postCompletionAttr.Version; }
        }

        public bool Available
        {
            get { return scenario.Available; }
        }

        public bool Completed
        {
            get { return scenario.Completed; }
        }

        public bool HighlightedInMenu
        {
            get
            {
                CampaignProvider campaign = Finder.FindOrThrow<CampaignProvider>();
                // True only for the provider's last available chapter while it is still
                // incomplete, and always false before the provider is initialized.
                return campaign.Initialized? (scenario == campaign.LastChapterAvailable() && !scenario.Completed) : false;
            }
        }

        public ScenarioChapterData ChapterData
        {
            // Refills one shared ScenarioChapterData on each read, so a caller holding the result
            // sees it change later. Before initialization it returns the last values, which start
            // at 0, 0, 0.
            get
            {
                CampaignProvider campaign = Finder.FindOrThrow<CampaignProvider>();
                if (campaign.Initialized)
                {
                    chapterData.campaignIndex = campaign.CampaignIndexForScenario(scenario);
                    chapterData.actIndex = campaign.ActIndexForScenario(scenario);
                    chapterData.chapterIndex = campaign.ChapterIndexForScenario(scenario);
                }
                return chapterData;
            }
        }
    }
}

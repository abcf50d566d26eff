/*
 * An incoming JSON message that describes one scenario rule: its lane rule type, localizable
 * description and icon name, read from the keys ruleType, description and icon.
 * ScenarioLanesData.getPreview copies these into a lane preview.
 */
using cardinal.src.campaign.data;
using core.data.JSON;
using solnerex.core.localization;
using JsonFx.Json;

namespace hydra.campaign.messages.incoming
{
    [SolnerexJsonMessage(false)]
    public class HydraScenarioRule : NetworkMessageEvent
    {
        [JsonName("ruleType")]
        public LaneRuleType RuleType;
        [JsonName("description")]
        public LocalizableText Description;
        [JsonName("icon")]
        public string Icon;

        public HydraScenarioRule()
        {

        }
    }
}

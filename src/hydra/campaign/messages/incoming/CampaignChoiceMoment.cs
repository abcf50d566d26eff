/*
 * Incoming JSON message that describes a campaign choice point; JsonFx maps each field from the
 * key named in its JsonName attribute.
 */
using solnerex.core.localization;
using solnerex.core.products;
using solnerex.core.progression;
using JsonFx.Json;
using System.Collections.Generic;

namespace hydra.campaign.messages.incoming {
    public class CampaignChoiceMoment {
        /// <summary>
        /// Each option's label maps to the list of rewards that choosing it grants.
        /// </summary>
        [JsonName("options")]
        public Dictionary<LocalizableText, List<RewardDefinition>> Choices;

        [JsonName("image")]
        public string Image;

        [JsonName("title")]
        public LocalizableText Title;

        [JsonName("description")]
        public LocalizableText Description;

        [JsonName("scenarioID")]
        public ScenarioID ScenarioID;
    }
}

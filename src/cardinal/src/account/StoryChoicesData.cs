/*
 * Exposes the player's story choices, keyed by scenario, from the StoryChoices attribute.
 * GetChoiceIndex maps a stored choice back to its position among the scenario's offered choices.
 * Version follows the attribute, so observers see a change when the choices change.
 */
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.progression;
using hydra.attributes;
using hydra.campaign.messages.incoming;

namespace cardinal.src.account
{
    class StoryChoicesData : VersionedDataComponent
    {
        public readonly ReadOnlyAttribute<Dictionary<ScenarioID, LocalizableText>> Choices;

        public StoryChoicesData(ReadOnlyAttributes attributes)
        {
            Choices = attributes.GetAttribute<Dictionary<ScenarioID, LocalizableText>>(HydraAttributes.StoryChoices);
        }

        /// <summary>
        /// Returns -1 when there are no choices, no Scenarios can be found, or the scenario has no
        /// stored choice. Otherwise it counts the offers in enumeration order until one's key, cast
        /// to string, equals the choice's display text. With offers A, B and C, choosing B gives 1.
        /// If nothing matches, the loop runs out and the result is the offer count, here 3.
        /// </summary>
        public int GetChoiceIndex(ScenarioID id)
        {
            int choiceIndex = -1;

            if (Choices.Value != null)
            {
                // This local shadows the field, so from here on Choices is the dictionary itself.
                var Choices = this.Choices.Value;
                Scenarios scenarios;
                if (Finder.TryFind(out scenarios))
                {
                    var scenario = scenarios.All[id];
                    if (Choices.ContainsKey(id))
                    {
                        var choice = Choices[id];
                        var offers = scenario.GetAttribute<CampaignChoiceMoment>(HydraAttributes.CampaignChoiceOffers).Value;
                        int index = 0;
                        foreach (var pair in offers.Choices)
                        {
                            if ((string)pair.Key == choice.DisplayText)
                            {
                                break;
                            }
                            index++;
                        }
                        choiceIndex = index;
                    }
                }
            }
            return choiceIndex;
        }

        public override ulong Version
        {
            get
            {
                return base.Version + Choices.Version;
            }
        }
    }
}

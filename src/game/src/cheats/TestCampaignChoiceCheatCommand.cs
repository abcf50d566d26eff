/*
 * Cheat command, registered as testcampaignchoice, that builds a fake campaign choice moment and
 * shows it. The moment has test description text and two choices. Each choice rewards one card
 * archetype, taken from the first two card archetypes found while enumerating archetypes.All.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.cheats;
using solnerex.core.commands;
using solnerex.core.localization;
using solnerex.core.products;
using cardinal.src.match.commands.rewards;
using hydra.campaign.messages.incoming;
using hydra.products;

namespace game.src.cheats
{
    public class TestCampaignChoiceCheatCommand : Command
    {
        [CheatCommandConstructor("testcampaignchoice", true)]
        public TestCampaignChoiceCheatCommand(IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput)
		{
		}

		protected override IEnumerator execute()
		{
			new ShowCampaignChoiceMoment(constructFakeCampaignChoice(), null, true).Execute();
			yield break;
		}

		private CampaignChoiceMoment constructFakeCampaignChoice()
		{
			Archetypes archetypes;
			Finder.FindOrThrow(out archetypes);

			CampaignChoiceMoment campaignChoice = new CampaignChoiceMoment();
			campaignChoice.Description = new LocalizableText("_Testing choice");
			// The capacity of 2 matches the two choices added below.
			campaignChoice.Choices = new Dictionary<solnerex.core.localization.LocalizableText, List<RewardDefinition>>(2);

			// Slots are filled in the enumeration order of archetypes.All, and the loop stops
			// after two cards, so the chosen cards depend on that order.
			ArchetypeID[] ids = new ArchetypeID[2];
			int count = 0;
			foreach(KeyValuePair<ArchetypeID, ArchetypeComponent> pair in archetypes.All)
			{
				if(ArchetypeUtil.IsCard(pair.Value))
				{
					ids[count] = pair.Key;
					count ++;
					if(count >= 2)
					{
						break;
					}
				}
			}
			
			campaignChoice.Choices[new LocalizableText("_Choice 1")] = new List<RewardDefinition>() { new ArchetypeReward(ids[0]) };
			campaignChoice.Choices[new LocalizableText("_Choice 2")] = new List<RewardDefinition>() { new ArchetypeReward(ids[1]) };

			return campaignChoice;
		}
	}
}

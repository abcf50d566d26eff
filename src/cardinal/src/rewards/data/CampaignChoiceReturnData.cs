/*
 * Records the single campaign choice the player made, along with its index, the animator trigger
 * to fire and whether the choice is a currency. The first SetChoice call fills every property and
 * marks the component dirty so subscribers refresh. After that Committed stays true, and any later
 * call only logs an error, so the stored choice never changes once it is set.
 */
using cardinal.src.campaign.messages.outgoing;
using cardinal.src.localization;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.data;
using solnerex.core.session;
using solnerex.core.account;
using solnerex.core.data.async;
using solnerex.core.input;
using solnerex.core.ui;
using solnerex.core.localization;
using solnerex.core.logging;
using UnityEngine;
using solnerex.core;

namespace cardinal.src.rewards.data
{
    public class CampaignChoiceReturnData : VersionedDataComponent
    {
        public CampaignChoice Choice { get; private set; }

        public bool Committed { get; private set; }

        public string AnimatorTrigger { get; private set; }

        public bool IsCurrency { get; private set; }

        public int ChoiceIndex { get; private set; }

        public void SetChoice(LocalizableText action, int choiceIndex, string animatorTrigger, bool isCurrency = false)
        {
            // Commit-once guard: the values from the first call are kept, and every later call is
            // rejected with a log instead of overwriting them.
            if (!Committed)
            {
                Committed = true;
                ChoiceIndex = choiceIndex;
                Choice = new CampaignChoice(action);
                IsCurrency = isCurrency;
                AnimatorTrigger = animatorTrigger;
                // Marks the component dirty only after all five properties are set, so listeners
                // never read a partly filled choice.
                markDirty();
            }
            else
            {
                Debug.LogError("Trying to commit another choice to CampaignChoiceReturnData!");
            }
        }
    }


}

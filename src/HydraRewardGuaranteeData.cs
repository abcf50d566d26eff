/*
 * Turns a reward-definition attribute into one display line of reward labels. RewardString
 * rebuilds the text only when the attribute version changes. It parses the definitions into
 * granted-reward objects and appends one label per reward, separated by commas. Archetype-based
 * rewards show the archetype's display name, and a quantity appears in parentheses only when it is
 * greater than one.
 */
using System.Collections.Generic;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.products;
using solnerex.core.archetypes;

/// <summary>Info about the rewards guaranteed,
/// only usable from the client because the rewards are stored
/// in their "server name form". </summary>
public class HydraRewardGuaranteeData : VersionedDataComponent
{
    /// <summary>
    /// Its value and version drive the cached string below.
    /// </summary>
    private readonly IAttribute<RewardDefinition[]> rewards;
    private string rewardString;
    private ulong cachedRewards;
    /// <summary>
    /// Reused list of parsed rewards, cleared on every rebuild.
    /// </summary>
    private readonly List<RewardGranted> grantedRewards = new List<RewardGranted>();

    public HydraRewardGuaranteeData(IAttribute<RewardDefinition[]> rewards)
    {
        this.rewards = rewards;
    }

    public string RewardString
    {
        get
        {
            updateRewards();
            return rewardString;
        }
    }

    public override ulong Version
    {
        get
        {
            return base.Version + rewards.Version;
        }
    }

    private void updateRewards()
    {
        // Rebuilds only when the attribute version differs from the one last used. A null value
        // gives an empty string.
        if(cachedRewards != rewards.Version)
        {
            cachedRewards = rewards.Version;
            grantedRewards.Clear();

            string result = string.Empty;
            var isFirst = true;

            if(rewards.Value != null)
            {
                grantedRewards.AddRange(RewardUtil.ParseRewardsGranted(rewards.Value));

                foreach(var guarantee in grantedRewards)
                {
                    // A separator goes before every item except the first, so three rewards A, B
                    // and C produce "A, B, C" with no trailing comma.
                    if(isFirst)
                    {
                        isFirst = false;
                    }
                    else
                    {
                        result = string.Format("{0}, ", result);
                    }

                    // Types are tested in order and the first match wins. Deck, pack and card
                    // rewards append a quantity; gold, gems and tickets show their amount in
                    // parentheses; a level-up shows only its label.
                    if(guarantee is DeckGranted)
                    {
                        var deck = (DeckGranted)guarantee;
                        result = string.Format("{0}{1}", result, archetypeString(deck));
                        result = appendQuantityString(result, deck);
                    }
                    else if(guarantee is PacksGranted)
                    {
                        var packs = (PacksGranted)guarantee;
                        result = string.Format("{0}{1}", result, L.LT("campaign.scenario.rewards.BoosterPackReward"));
                        result = appendQuantityString(result, packs);
                    }
                    else if(guarantee is CardsGranted)
                    {
                        var cards = (CardsGranted)guarantee;
                        result = string.Format("{0}{1}", result, archetypeString(cards));
                        result = appendQuantityString(result, cards);
                    }
                    else if(guarantee is GoldGranted)
                    {
                        var gold = (GoldGranted)guarantee;
                        result = string.Format("{0}{1} ({2})", result, L.LT("campaign.scenario.rewards.GoldReward"), gold.Amount);
                    }
                    else if(guarantee is GemsGranted)
                    {
                        var gems = (GemsGranted)guarantee;
                        result = string.Format("{0}{1} ({2})", result, L.LT("campaign.scenario.rewards.SoulGemsReward"), gems.Amount);
                    }
                    else if(guarantee is cardinal.src.rewards.TicketsGranted)
                    {
                        var tix = (cardinal.src.rewards.TicketsGranted)guarantee;
                        result = string.Format("{0}{1} ({2})", result, L.LT("campaign.scenario.rewards.ArenaTicketsReward"), tix.Amount);
                    }
                    else if(guarantee is LevelUpGranted)
                    {
                        result = string.Format("{0}{1}", result, L.LT("campaign.scenario.rewards.CardLevelUpReward"));
                    }
                    else if(guarantee is UnlockGranted)
                    {
                        var unlock = (UnlockGranted)guarantee;
                        // Unlock rewards show their raw unlock value, not a localized label.
                        result = string.Format("{0}{1}", result, unlock.Unlock);
                    }
                }
            }

            rewardString = result;
        }
    }

    /// <summary>
    /// Returns the display text from the granted archetype's name data.
    /// </summary>
    private string archetypeString(ArchetypeGranted arch)
    {
        var archetype = arch.Archetype;
        var nameData = archetype.TryGetOne<solnerex.core.data.NameData>();
        var archString = nameData.Value.DisplayText;

        return archString;
    }

    /// <summary>
    /// Product data on the archetype replaces the granted quantity with its item count. For
    /// example, quantity 1 with an item count of 5 appends " (5)", while a count of 1 appends
    /// nothing.
    /// </summary>
    private string appendQuantityString(string text, ArchetypeGranted arch)
    {
        var result = text;
        var itemCount = arch.Quantity;

        HydraProductData productData = null;
        if(arch.Archetype.TryGetOne(out productData))
        {
            itemCount = productData.ItemCount;
        }

        if(itemCount > 1)
        {
            result = string.Format("{0} ({1})", result, itemCount);
        }

        return result;
    }
}

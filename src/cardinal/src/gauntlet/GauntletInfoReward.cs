/*
 * Turns a tournament prize table into display data. GauntletInfoRewardData is either a header row
 * holding only headerText, or a tier row holding a rank or win range, the tournament definition
 * and a sorted, read-only list of icons. Each icon is a GauntletInfoRewardIcon, whose constructor
 * branches on the RewardDefinition's runtime type and resolves sprite name, tooltip, archetype and
 * sort order through the Archetypes or Achievements registries. Compare then orders icons by
 * reward type and that sort order.
 */
using System.Collections.Generic;
using System.Linq;
using cardinal.src;
using cardinal.src.products;
using solnerex.core;
using solnerex.core.achievements;
using solnerex.core.archetypes;
using solnerex.core.asynctournament;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.products;
using hydra.attributes;
using hydra.enums;
using hydra.products;
using UnityEngine;

namespace cardinal.src.gauntlet
{
    /// <summary>
    /// Header rows leave start and end at zero and rewards and tournamentDef null, so consumers
    /// must test headerText before reading the tier fields.
    /// </summary>
    public class GauntletInfoRewardData : DataComponent, IGauntletInfoData
    {
        public readonly int start;
        public readonly int end;
        public readonly System.Collections.ObjectModel.ReadOnlyCollection<GauntletInfoRewardIcon> rewards;

        public readonly string headerText;
        public readonly bool isWins;
        public readonly AsyncTournamentDefinition tournamentDef;

        public GauntletInfoRewardData(int start, int end, RewardDefinition[] rewards, bool isWins, AsyncTournamentDefinition tDef)
        {
            this.start = start;
            this.end = end;
            this.isWins = isWins;
            this.tournamentDef = tDef;

            // The registries are looked up once per tier and shared by every icon built from its
            // rewards.
            Archetypes archetypes = Finder.FindOrThrow<Archetypes>();
            Achievements achievements = Finder.FindOrThrow<Achievements>();
            List<GauntletInfoRewardIcon> rewardIcons = rewards.Select(reward => new GauntletInfoRewardIcon(archetypes, achievements, reward)).ToList();
            // Sorting follows Compare: for example Gold (0) comes before SoulGems (1) and a Pack
            // (2) before a Card (3), while two packs fall back to their sortOrder.
            rewardIcons.Sort(GauntletInfoRewardIcon.Compare);
            this.rewards = rewardIcons.AsReadOnly();
        }

        //just for string header
        public GauntletInfoRewardData(string headerText)
        {
            this.headerText = headerText;
        }
    }

    public class GauntletInfoRewardIcon : System.IComparable<GauntletInfoRewardIcon>
    {
        public readonly RewardTypes RewardType;
        public readonly int Amount;
        public readonly string SpriteName;
        public readonly string Tooltip;

        public readonly ArchetypeComponent Archetype;
        
        private readonly int sortOrder;

        /// <summary>
        /// The numeric order of these values is the display order used by Compare, with INVALID
        /// (-1) sorting ahead of every valid type.
        /// </summary>
        public enum RewardTypes
        {
            INVALID = -1, Gold, SoulGems, Pack, Card, Title, Avatar,
        }
        
        public GauntletInfoRewardIcon(Archetypes archetypes, Achievements achievements, RewardDefinition reward)
        {
            // Defaults come first, so a reward of an unknown class or currency keeps INVALID, a
            // null sprite and tooltip and int.MaxValue, while Amount is still taken from the
            // reward.
            RewardType = RewardTypes.INVALID;
            Amount = reward.RewardAmount;
            SpriteName = null;
            Tooltip = null;
            Archetype = null;
            sortOrder = int.MaxValue;

            if (reward is HydraCurrencyReward)
            {
                HydraCurrencyReward currencyReward = (HydraCurrencyReward)reward;
                if (currencyReward.CurrencyType == CurrencyNames.Gold)
                {
                    RewardType = RewardTypes.Gold;
                    SpriteName = "Gold";                    
                    Tooltip = "match.victory.overview.gold";
                }
                else if (currencyReward.CurrencyType == CurrencyNames.SoulGems)
                {
                    RewardType = RewardTypes.SoulGems;
                    SpriteName = "SoulGems";
                    Tooltip = "match.victory.overview.soulgems";
                }
                else
                {
                    Debug.LogError("Unexpected currency type for Gauntlet reward: " + currencyReward.CurrencyType);
                }
            }
            else if (reward is PackReward)
            {
                // Readonly fields can be written through out arguments only inside a constructor,
                // hence parseArchetype's five out parameters; the resulting type comes from the
                // archetype's data, not from the reward's class.
                parseArchetype(archetypes, ((PackReward)reward).RewardProductID, out RewardType, out sortOrder, out SpriteName, out Tooltip, out Archetype);
            }
            else if (reward is TitleReward)
            {
                RewardType = RewardTypes.Title;
                SpriteName = "GenericTitle";
                parseAchievement(achievements, ((TitleReward)reward).Title, out Tooltip);
            }
            else if (reward is ArchetypeReward)
            {
                parseArchetype(archetypes, ((ArchetypeReward)reward).RewardProductID, out RewardType, out sortOrder, out SpriteName, out Tooltip, out Archetype);
            }
            else
            {
                Debug.LogError("Unexpected RewardDefinition type: " + reward.GetType());
            }
        }

        /// <summary>
        /// Leaves tooltip null and logs an error when achievements are not initialized or the ID is
        /// unknown; otherwise uses the achievement's NameLookup name.
        /// </summary>
        private static void parseAchievement(Achievements achievements, AchievementID achievementID, out string tooltip)
        {
            tooltip = null;
            AchievementComponent component;
            if (!achievements.Initialized)
            {
                Debug.LogError("Achievements are not initialized.");
            }
            else if (!achievements.All.TryGetValue(achievementID, out component))
            {
                Debug.LogError("Achievements does not contain " + achievementID);
            }
            else
            {
                tooltip = component.GetOne<NameLookup>().Name;
            }
        }

        private static void parseArchetype(Archetypes archetypes, ArchetypeID archetypeID, out RewardTypes rewardType, out int sortOrder, out string spriteName, out string tooltip, out ArchetypeComponent archetype)
        {
            // All outputs are reset first, so either logged failure below leaves INVALID,
            // int.MaxValue and nulls.
            rewardType = RewardTypes.INVALID;
            sortOrder = int.MaxValue;
            spriteName = null;
            tooltip = null;
            archetype = null;

            if (!archetypes.Initialized)
            {
                Debug.LogError("Archetypes are not initialized.");
            }
            else if (!archetypes.All.TryGetValue(archetypeID, out archetype))
            {
                Debug.LogError("Archetypes does not contain " + archetypeID);
            }
            else
            {
                HydraCardTypeData data;
                // An archetype with HydraCardTypeData becomes an Avatar, with its name as tooltip,
                // when its card type is Avatar, and otherwise a Card with no tooltip; one without
                // that data is treated as a Pack whose sprite name is its CardImage attribute.
                if (archetype.TryGetOne<HydraCardTypeData>(out data))
                {
                    if (data.CardType == CardTypes.Avatar && data.CardType.HasValue)
                    {
                        rewardType = RewardTypes.Avatar;
                        spriteName = "GenericAvatar";
                        tooltip = archetype.GetOne<NameLookup>().Name;
                    }
                    else
                    {
                        rewardType = RewardTypes.Card;
                        spriteName = "GenericCard";
                    }
                }
                else
                {
                    rewardType = RewardTypes.Pack;
                    spriteName = string.Format("{0}", archetype.GetAttribute(HydraAttributes.CardImage).Value);
                    tooltip = archetype.GetOne<NameLookup>().Name;
                }
                int? sortOrderUnwrapped = archetype.GetAttribute(HydraAttributes.ProductSortOrder).Value;
                // A missing ProductSortOrder maps to int.MaxValue, so within one reward type such
                // archetypes sort after those that have a value.
                sortOrder = sortOrderUnwrapped == null ? int.MaxValue : sortOrderUnwrapped.Value;
            }
            
        }

        public static int Compare(GauntletInfoRewardIcon x, GauntletInfoRewardIcon y)
        {
            // Reward type decides first and sortOrder only breaks ties; equal pairs return 0, and
            // because List.Sort is not stable their relative order is not kept.
            int res = 0;

            if (res == 0)
            {
                res = x.RewardType.CompareTo(y.RewardType);
            }
            if (res == 0)
            {
                res = x.sortOrder.CompareTo(y.sortOrder);
            }

            return res;
        }

        public int CompareTo(GauntletInfoRewardIcon other)
        {
            return GauntletInfoRewardIcon.Compare(this, other);
        }
    }
}

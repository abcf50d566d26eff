/*
 * Turns server draft mode info into a map number, a count of remaining lives and a read-only list
 * of nodes. Quest info gives one node per opponent, typed boss or default and marked complete,
 * unplayed or failed. Conquest info gives one locked node per opponent, with a portrait taken from
 * the avatar's archetype card image. Any other info type leaves the list empty and both numbers at
 * zero.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using solnerex.core;
using solnerex.core.archetypes;
using hydra.enums;

namespace cardinal.adventure
{
    public class AdventureMapModel
    {
        public readonly int LivesRemaining;
        public readonly int MapNum;
        public readonly ReadOnlyCollection<AdventureNodeModel> Nodes;

        public AdventureMapModel(DraftModeInfo info, bool isPlaying)
        {
            var nodes = new List<AdventureNodeModel>();
            // The read-only view is taken before filling; the nodes added below still show through
            // it.
            Nodes = nodes.AsReadOnly();

            if (info is QuestModeInfo)
            {
                var questInfo = (QuestModeInfo) info;
                MapNum = questInfo.MapNum;
                LivesRemaining = questInfo.LivesRemaining;

                for (int i = 0; i < questInfo.Opponents.Length; ++i)
                {
                    var opponent = questInfo.Opponents[i];
                    AdventureNodeType type;
                    if (opponent.IsBoss)
                    {
                        type = AdventureNodeType.QuestBoss;
                    }
                    else
                    {
                        type = AdventureNodeType.QuestDefault;
                    }

                    AdventureNodeState state;
                    // Defeat wins over failures: a defeated opponent is Complete even if it was
                    // lost to before. Otherwise zero fails means Unplayed and any fails means
                    // Failed.
                    if (opponent.IsDefeated)
                    {
                        state = AdventureNodeState.Complete;
                    }
                    else if (opponent.FailCount == 0)
                    {
                        state = AdventureNodeState.Unplayed;
                    }
                    else
                    {
                        state = AdventureNodeState.Failed;
                    }

                    // Quest nodes carry no avatar id; the portrait comes from AvatarImage and the
                    // title from the opponent's title id.
                    nodes.Add(new AdventureNodeModel(i, type, state, opponent.IsLocked, opponent.AvatarImage, opponent.FailCount, null, opponent.colors, opponent.AvatarName, new AchievementTitleData(opponent.titleId), opponent.IsFeatureMatch));
                }

            }
            else if (info is ConquestModeInfo)
            {
                var conquestInfo = (ConquestModeInfo) info;
                MapNum = conquestInfo.MapNum;
                LivesRemaining = conquestInfo.LivesRemaining;

                // Archetype table used to turn each conquest avatar id into a card image.
                var archetypes = Finder.FindOrThrow<Archetypes>();
                for (int i = 0; i < conquestInfo.Opponents.Length; ++i)
                {
                    AdventureNodeModel node = null;
                    if (i < conquestInfo.Opponents.Length)
                    {
                        AdventureNodeState state;
                        var opponent = conquestInfo.Opponents[i];
                        // Listed conquest opponents are only ever Complete or Failed, never
                        // Unplayed.
                        if (opponent.IsDefeated)
                        {
                            state = AdventureNodeState.Complete;
                        }
                        else
                        {
                            state = AdventureNodeState.Failed;
                        }

                        string image = null;
                        ArchetypeComponent archetype = null;
                        // The image stays null when the avatar is null or is not a known
                        // archetype.
                        if (opponent.avatar != null && archetypes.All.TryGetValue(opponent.avatar, out archetype))
                        {
                            image = archetype.GetOne<cardinal.cards.data.CardImageData>().Image;
                        }

                        // Conquest nodes are passed as locked, with an empty name and no colours
                        // or title.
                        node = new AdventureNodeModel(i, AdventureNodeType.Conquest, state, true, image, opponent.FailCount, opponent.avatar, null, string.Empty, null, false);
                    }
                    else if (isPlaying)
                    {
                        node = new AdventureNodeModel(i, AdventureNodeType.Conquest, AdventureNodeState.Unplayed, false, null, 0, null, null, string.Empty, null, false);
                    }
                    nodes.Add(node);
                }
            }
        }
    }
}

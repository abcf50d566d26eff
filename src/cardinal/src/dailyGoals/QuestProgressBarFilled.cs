/*
 * Carries a prefab and a guild quest as a bubble event payload; the constructor only stores both
 * in public fields.
 */
using cardinal.src.dailyGoals.data;
using solnerex.core.commands;
using UnityEngine;

namespace cardinal.src.dailyGoals
{
    internal class QuestProgressBarFilled : BubbleEvent
    {
        public GameObject prefab;
        public GuildQuestData quest;

        public QuestProgressBarFilled(GameObject prefab, GuildQuestData quest)
        {
            this.prefab = prefab;
            this.quest = quest;
        }
    }
}

using System.Collections;
using System.Linq;
using cardinal.src.dailyGoals;
using solnerex.core;
using solnerex.core.commands;

namespace cardinal.src.dailyGoals
{
    /// <summary>
    /// Shows quest progress (optionally limited to the breadcrumbComplete breadcrumb) and then the current and offered quests,
    /// but only when there are completed quests or recent quest progress. Only one expectation runs at a time.
    /// </summary>
    public class ExpectNewPlayerQuest : Command
    {
        /// <summary>
        /// Null or empty means progress is shown without a breadcrumb filter.
        /// </summary>
        private string breadcrumbComplete = null;
        private bool showGrantedQuest = true;
        /// <summary>
        /// Shared across instances, so while one expectation runs, any other that starts returns at
        /// once without showing anything.
        /// </summary>
        private static ExpectNewPlayerQuest executingExpectation = null;

        public ExpectNewPlayerQuest(string breadcrumbComplete, bool showGrantedQuest = true)
        {
            this.breadcrumbComplete = breadcrumbComplete;
            this.showGrantedQuest = showGrantedQuest; 
        }

        protected override System.Collections.IEnumerator execute()
        {
            QuestProvider questProvider = Finder.FindOrThrow<QuestProvider>();

            // Nothing to show, so it returns before claiming the single running slot.
            if (questProvider.CompletedQuests.Count < 1 && questProvider.RecentProgress.Count < 1) // nothing completed and no recent progress
                yield break;

            if (executingExpectation != null)
                yield break;

            executingExpectation = this;

            yield return CommandUtil.Execute(new ShowQuestProgress(string.IsNullOrEmpty(breadcrumbComplete) ? null : new string[] { breadcrumbComplete }, false));

            if (showGrantedQuest)
                yield return new ShowCurrentAndOfferedQuests();

            // Cleared only after both steps finish, so the slot stays taken for the whole
            // sequence.
            executingExpectation = null;
        }
    }
}

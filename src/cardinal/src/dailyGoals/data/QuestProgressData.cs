/*
 * Records that a quest's progress bar has filled: the progress-bar callback sets Filled and marks
 * the component dirty. The quest passed to the constructor is not kept.
 */
using cardinal.src.profile;
using cardinal.src.profile.rendering;
using solnerex.core.data.composition;

namespace cardinal.src.dailyGoals.data
{
    class QuestProgressData : VersionedDataComponent, IProgressBarEventReceiver
    {
        public bool Filled { get; private set; }

        public QuestProgressData(GuildQuest quest)
        {
        }

        public void ProgressFull(ExperienceInfo newExperienceInfo = null)
        {
            Filled = true;
            markDirty();
        }
    }
}

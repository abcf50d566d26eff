using UnityEngine;
using solnerex.core.data.async;

namespace solnerex.core.achievements
{
    /// <summary>
    /// Scene access to all achievements (quests and titles) by ID. Everything but Initialized
    /// needs SetSource called first.
    /// </summary>
    public sealed class Achievements : MonoBehaviour, IAsyncData, IVersionedModel
    {
        IAchievementsSource source;

        public ReadOnlyDictionary<AchievementID, AchievementComponent> All
        {
            get { return source.All; }
        }

        public void SetSource(IAchievementsSource source)
        {
            this.source = source;
        }

        /// <summary>
        /// Reports false while no source is set, rather than throwing.
        /// </summary>
        public bool Initialized
        {
            get { return source != null && source.Initialized; }
        }

        public ulong Version
        {
            get { return source.Version; }
        }

        void IAsyncData.Request()
        {
            source.Request();
        }

        public static Achievements Find()
        {
            return Finder.FindOrThrow<Achievements>();
        }
    }
}

using solnerex.core.data.async;

namespace solnerex.core.achievements
{
    /// <summary>
    /// Where Achievements gets its achievements from. All can be read once Initialized is true.
    /// </summary>
    public interface IAchievementsSource : IAsyncData, IVersionedModel
    {
        ReadOnlyDictionary<AchievementID, AchievementComponent> All { get; }
    }
}

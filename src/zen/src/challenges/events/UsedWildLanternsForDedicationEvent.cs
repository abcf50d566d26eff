using offlineChallenges;

namespace zen.src.challenges.events
{
    /// <summary>
    /// Carries how many wild lanterns one dedication used. MakeADedicationUsingTwoWildLanterns
    /// scores 1 when this is 2 or more, and the value is otherwise unvalidated.
    /// </summary>
    public class UsedWildLanternsForDedicationEvent : OfflineChallenges.Event
    {
        public readonly int LanternsCount;

        public UsedWildLanternsForDedicationEvent(int lanternsCount)
        {
            LanternsCount = lanternsCount;
        }
    }
}

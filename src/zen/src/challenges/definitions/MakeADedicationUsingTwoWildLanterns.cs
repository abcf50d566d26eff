/*
 * Scores 1 for a UsedWildLanternsForDedicationEvent reporting at least two wild lanterns, and 0
 * otherwise. It counts qualifying dedications, not lanterns.
 */
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
    public class MakeADedicationUsingTwoWildLanterns : ChallengeDefinition
    {
        public MakeADedicationUsingTwoWildLanterns(int id, int number, params string[] tags) : base(id, number)
        {
            TaggedAs(tags);
        }
        
        protected override int scoreEvent (OfflineChallenges.Event evt)
        {
            var evtDedication = evt as UsedWildLanternsForDedicationEvent;

            // With LanternsCount 1 this scores 0. With 2 or 3 it scores 1, not the count. A
            // non-matching event type fails the null check and scores 0.
            return evtDedication != null && evtDedication.LanternsCount >= 2 ? 1 : 0;
        }
        
        public override string Name
        {
            get { return "Make a dedication using at least 2 wild lanterns."; }
        }

        public override string Icon
        {
            get { return "ChallengeIcons/challengeIcon_LanternWild"; }
        }
    }
}

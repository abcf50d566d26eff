/*
 * Scores 1 for each DedicateLanternsEvent flagged IsEndOfTurn, and 0 for other dedications or
 * events, so end-of-turn dedications are counted one per event.
 */
using offlineChallenges;
using zen.enums;

namespace zen.src.challenges.definitions.Expansion
{
    class MakeEndOfTurnDedication : ChallengeDefinition
    {
        public MakeEndOfTurnDedication(int id, int number, params string[] tags) : base(id, number)
        {
            TaggedAs(tags);
        }
        
        protected override int scoreEvent (OfflineChallenges.Event evt)
        {
            var evtDed = evt as DedicateLanternsEvent;
			
			// The null check short-circuits before IsEndOfTurn is read. Dedications without the
			// flag score 0.
			if(evtDed != null && evtDed.IsEndOfTurn)
				return 1;
            
            return 0;
        }
        
        public override string Name
        {
            get { return "Make End-of-Turn Dedications."; }
        }

        public override string Icon
        {
            get { return "ChallengeIcons/challengeIcon_DedicationGroup"; }
        }
    }
}

/*
 * Scores 1 for each DedicateLanternsEvent whose DedicationType is Five_Of_A_Kind, Five_Unique or
 * Full_House, and 0 for a dedication of any other type or for any other event.
 */
using offlineChallenges;
using zen.enums;

namespace zen.src.challenges.definitions.Expansion
{
    class MakeEmperorDedications : ChallengeDefinition
    {
        public MakeEmperorDedications(int id, int number, params string[] tags) : base(id, number)
        {
            TaggedAs(tags);
        }
        
        protected override int scoreEvent (OfflineChallenges.Event evt)
        {
            var evtDed = evt as DedicateLanternsEvent;
			
			// The null check short-circuits first, so DedicationType is read only for dedication
			// events. Each matching dedication scores 1 however many lanterns it used.
			if(evtDed != null && 
				(evtDed.DedicationType == DedicationTypes.Five_Of_A_Kind ||
				evtDed.DedicationType == DedicationTypes.Five_Unique ||
				evtDed.DedicationType == DedicationTypes.Full_House))
				return 1;
            
            return 0;
        }
        
        public override string Name
        {
            get { return "Make Emperor Dedications."; }
        }

        public override string Icon
        {
            get { return "ChallengeIcons/challengeIcon_EmperorDedicationGroup"; }
        }
    }
}

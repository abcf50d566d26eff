/*
 * Scores 1 for a DedicationOptionsEvent whose Offers include all three of Five_Of_A_Kind,
 * Five_Unique and Full_House, and 0 otherwise. One event carries the whole offer set, so all three
 * must be present at the same time.
 */
using System.Linq;
using offlineChallenges;
using zen.enums;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions.Expansion
{
    class HaveAllThreeEmperorDedicationOptions : ChallengeDefinition
    {
        public HaveAllThreeEmperorDedicationOptions(int id, int number, params string[] tags) : base(id, number)
        {
            TaggedAs(tags);
        }
        
        protected override int scoreEvent (OfflineChallenges.Event evt)
        {
            var evtDedication = evt as DedicationOptionsEvent;
			
			// The null check runs first, so Offers is read only for dedication-option events. Each
			// Contains test is independent, so extra offer types or duplicates do not matter. A
			// set such as {Five_Of_A_Kind, Full_House} scores 0.
			if(evtDedication != null && 
				evtDedication.Offers.Contains(DedicationTypes.Five_Of_A_Kind) && 
				evtDedication.Offers.Contains(DedicationTypes.Five_Unique) &&
				evtDedication.Offers.Contains(DedicationTypes.Full_House))
				return 1;
            
            return 0;
        }
        
        public override string Name
        {
            get { return "Have all 3 options for making an emperor dedication at the same time."; }
        }

        public override string Icon
        {
            get { return "ChallengeIcons/challengeIcon_EmperorDedicationGroup"; }
        }
    }
}

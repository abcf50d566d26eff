/*
 * Scores 1 for each PlacePavilionEvent and 0 for any other event. The event carries no data, so
 * every pavilion placement counts exactly once.
 */
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions.Expansion
{
    class PlacePavilion : ChallengeDefinition
    {
        public PlacePavilion(int id, int number, params string[] tags) : base(id, number)
        {
            TaggedAs(tags);
        }
        
        protected override int scoreEvent (OfflineChallenges.Event evt)
        {
            var evtPavilion = evt as PlacePavilionEvent;
			
			// The `as` cast yields null for every other event type, and those events score
			// nothing.
			if(evtPavilion == null)
				return 0;
            
            return 1;
        }
        
        public override string Name
        {
            get { return "Place Pavilions."; }
        }

        public override string Icon
        {
            get { return "ChallengeIcons/challengeIcon_Pavilion"; }
        }
    }
}

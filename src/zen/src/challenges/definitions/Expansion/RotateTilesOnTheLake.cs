/*
 * Scores 1 for each RotateTileEvent and 0 for any other event. The event carries no data, so each
 * lake-tile rotation counts once, whatever the tile or direction.
 */
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions.Expansion
{
    class RotateTilesOnTheLake : ChallengeDefinition
    {
        public RotateTilesOnTheLake(int id, int number, params string[] tags) : base(id, number)
        {
            TaggedAs(tags);
        }
        
        protected override int scoreEvent (OfflineChallenges.Event evt)
        {
            var rotateEvt = evt as RotateTileEvent;
			
			// A failed cast means a non-rotation event, which scores 0.
			if(rotateEvt == null)
				return 0;
            
            return 1;
        }
        
        public override string Name
        {
            get { return "Rotate tiles on the lake."; }
        }

        public override string Icon
        {
            get { return "ChallengeIcons/challengeIcon_RotateTile"; }
        }
    }
}

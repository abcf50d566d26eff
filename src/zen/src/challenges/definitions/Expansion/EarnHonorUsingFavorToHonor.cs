/*
 * Scores 1 for each FavorToHonorEvent and 0 for any other event. The event's HonorCount is not
 * read, so a conversion of 1 honor and one of 10 count the same.
 */
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions.Expansion
{
    class EarnHonorUsingFavorToHonor : ChallengeDefinition
    {
        public EarnHonorUsingFavorToHonor(int id, int number, params string[] tags) : base(id, number)
        {
            TaggedAs(tags);
        }
        
        protected override int scoreEvent (OfflineChallenges.Event evt)
        {
            var honorEvt = evt as FavorToHonorEvent;
            
            // Only the event type decides the score. Non-conversion events reach this branch and
            // score nothing.
            if(honorEvt == null)
                return 0;
            
            return 1;
        }
        
        public override string Name
        {
            get { return "Earn honor using the Favor to Honor conversion."; }
        }

        public override string Icon
        {
            get { return "ChallengeIcons/challengeIcon_FavorToHonor"; }
        }
    }
}

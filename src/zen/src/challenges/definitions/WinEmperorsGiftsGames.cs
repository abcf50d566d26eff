/*
 * Scores 1 for a ZenMatchEndedEvent where both Winner and IsExpansion are true, and 0 for any
 * other event. A won game without the expansion flag, or an expansion game that was lost, scores
 * nothing.
 */
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
    public class WinEmperorsGiftsGames : ChallengeDefinition
    {
        public WinEmperorsGiftsGames(int id, int number, params string[] tags) : base(id, number)
        {
            TaggedAs(tags);
        }
        
        protected override int scoreEvent (OfflineChallenges.Event evt)
        {
            var matchEndEvt = evt as ZenMatchEndedEvent;

            return matchEndEvt != null && matchEndEvt.Winner && matchEndEvt.IsExpansion ? 1 : 0;
        }
        
        public override string Name
        {
            // string.Format with no arguments returns the text unchanged. A literal brace added
            // here would have to be doubled.
            get { return string.Format("Win Emperor's Gifts games."); }
        }

        public override string Icon
        {
            get { return string.Format("ChallengeIcons/challengeIcon_First"); }
        }
    }
}

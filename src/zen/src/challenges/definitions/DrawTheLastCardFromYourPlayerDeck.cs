/*
 * Scores one point when the player draws the last card of a deck other than the wildflower deck,
 * and zero for every other event.
 */
using System.Runtime.CompilerServices;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
    public class DrawTheLastCardFromYourPlayerDeck : ChallengeDefinition
    {
        public DrawTheLastCardFromYourPlayerDeck(int id, int amount) : base(id, amount)
        {
        }

        protected override int scoreEvent(OfflineChallenges.Event evt)
        {
            YouDrewPetal drewEvt = evt as YouDrewPetal;
            // The fromWildflowerDeck test separates this from DrawTheLastWildflowerCard, which
            // requires the opposite, so a single last-card draw scores for at most one of the two.
            if (drewEvt != null && drewEvt.lastCard && !drewEvt.fromWildflowerDeck) {
                return 1;
            }
            return 0;
        }

        public override string Name
        {
            get
            {
                return "challenge.DrawTheLastCardFromYourPlayerDeck";
            }
        }

        public override string Icon
        {
            get
            {
                return "ChallengeIcons/ChallengeLastRound";
            }
        }
    }
}

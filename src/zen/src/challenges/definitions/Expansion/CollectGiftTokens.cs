/*
 * Scores gift-token receipts: scoreEvent returns the token count carried by a
 * ReceiveGiftTokensEvent and 0 for any other event. A single event worth 3 tokens therefore scores
 * 3, not 1.
 */
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions.Expansion
{
    public class CollectGiftTokens : ChallengeDefinition
    {
        public CollectGiftTokens(int id, int number, params string[] tags) : base(id, number)
        {
            TaggedAs(tags);
        }
        
        protected override int scoreEvent (OfflineChallenges.Event evt)
        {
            var receiveGiftTokensEvt = evt as ReceiveGiftTokensEvent;

            // The `as` cast yields null for every other event type. Such events, and a receipt of
            // 0 tokens, add nothing.
            if (receiveGiftTokensEvt == null)
                return 0;
            
            return receiveGiftTokensEvt.GiftTokensRecieved;
        }
        
        public override string Name
        {
            get { return "Collect Gift Tokens."; }
        }

        public override string Icon
        {
            get { return "ChallengeIcons/challengeIcon_EmperorCoin"; }
        }
    }
}

/*
 * Scores 1 for each ReceiveGiftTokensEvent that carries at least the configured number of tokens,
 * and 0 otherwise. It counts qualifying events rather than tokens. The threshold set in the
 * constructor is also shown in Name.
 */
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions.Expansion
{
    class CollectXGiftTokensFromASingleTilePlacement : ChallengeDefinition
    {
        /// <summary>
        /// Minimum tokens one event must carry. With 3, an event of 3 scores 1 and an event of 2
        /// scores 0.
        /// </summary>
        private int numberOfGiftTokens;
        
        public CollectXGiftTokensFromASingleTilePlacement(int id, int number, int numberOfTokens, params string[] tags) : base(id, number)
        {
            numberOfGiftTokens = numberOfTokens;
            TaggedAs(tags);
        }
        
        protected override int scoreEvent (OfflineChallenges.Event evt)
        {
            var receiveGiftTokensEvt = evt as ReceiveGiftTokensEvent;

            if (receiveGiftTokensEvt == null)
                return 0;

            // The comparison is inclusive (>=). A threshold of 0 or less lets every gift-token
            // event qualify, even one carrying 0 tokens.
            return receiveGiftTokensEvt.GiftTokensRecieved >= numberOfGiftTokens ? 1 : 0;
        }
        
        public override string Name
        {
            get { return string.Format("Collect {0} gift tokens from a single Tile Placement.", numberOfGiftTokens); }
        }

        public override string Icon
        {
            get { return "ChallengeIcons/challengeIcon_EmperorCoin"; }
        }
    }
}

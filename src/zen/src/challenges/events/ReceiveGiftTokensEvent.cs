/*
 * Carries one receipt's gift-token count. CollectGiftTokens scores that count directly, and the
 * single-placement challenge compares it against its threshold.
 */
using offlineChallenges;

namespace zen.src.challenges.events
{
    public class ReceiveGiftTokensEvent : OfflineChallenges.Event
    {
        public readonly int GiftTokensRecieved;

        public ReceiveGiftTokensEvent(int tokensCount)
        {
            GiftTokensRecieved = tokensCount;
        }
    }
}

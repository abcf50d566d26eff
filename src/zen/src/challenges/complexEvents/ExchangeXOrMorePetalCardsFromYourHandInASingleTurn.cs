/*
 * Counts the player's petal exchanges in the current turn and fires once when the count reaches
 * the configured threshold. A TurnEnded event zeroes the count and rearms the check.
 */
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.complexEvents
{
    public class ExchangeXOrMorePetalCardsFromYourHandInASingleTurn : OfflineChallenges.ComplexEvent
    {
        [UnityEngine.SerializeField]
        private int exchanges = 0;

        [UnityEngine.SerializeField]
        private bool fired = false;

        /// <summary>
        /// Set once by the constructor and, unlike the counters, not serialized.
        /// </summary>
        private int numberToExchange = 0;

        public ExchangeXOrMorePetalCardsFromYourHandInASingleTurn(int id, int numberToExchange) : base(id)
        {
            this.numberToExchange = numberToExchange;
        }

        public override void Process(OfflineChallenges.Event evt)
        {
            if (!fired)
            {
                YouExchangedPetal exchangeEvent = evt as YouExchangedPetal;
                if (exchangeEvent != null)
                {
                    exchanges++;
                    // With numberToExchange 3, the third exchange in a turn fires, and the fired
                    // guard skips any later exchanges that turn.
                    if (exchanges >= numberToExchange)
                    {
                        Fire();
                        fired = true;
                    }
                }
            }

            TurnEnded endedEvt = evt as TurnEnded;
            if (endedEvt != null)
            {
                exchanges = 0;
                fired = false;
            }
        }
    }
}

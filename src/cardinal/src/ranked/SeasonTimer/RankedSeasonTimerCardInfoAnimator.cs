/*
 * Fills the season progress card info panel from the RankedSeasonTimerDialogData in Data and from
 * the current rank. It drives the panel's animator parameters and places one reward card per
 * earned copy. When the monthly card is unknown, it shows placeholder cards and a reveal message,
 * dated when a preview start exists. Closing is a handshake with the opening animation:
 * CloseCardInfo fires the close trigger only after Event_SignalOpened has run, and a close asked
 * for earlier is replayed at that point.
 */
using System.Linq;
using cardinal.src.localization;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using solnerex.core.ui.moz.implementations;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.ranked.SeasonTimer
{
    [RequireComponent(typeof(Animator))]
    class RankedSeasonTimerCardInfoAnimator : Subscriber<RankData>
    {
        [SerializeField] private Text cardCountText;
        [SerializeField] private Text monthlyCardOnboardingText;
        [SerializeField] private Text rankText;
        [SerializeField] private Text cardRevealText;
        [SerializeField] private Transform[] cardRoots;
        [SerializeField] private GameObject cardPrefab;
        [SerializeField] private GameObject unknownCardPrefab;
        [SerializeField] private Vector3 cardRotation = new Vector3(270, 0, 0);

        private Animator anim;
        private bool closeRequested;
        private bool opened;

        void Awake()
        {
            GameObjectUtil.GetComponentOrThrow(this, out anim);

            // Cleared so no serialized placeholder text shows before the first model change.
            rankText.text = string.Empty;
            cardCountText.text = string.Empty;
            cardRevealText.text = string.Empty;
        }

        protected override void modelChanged()
        {
            base.modelChanged();

            var data = Data.GetOne<RankedSeasonTimerDialogData>();
            var reward = data.MonthlyCard;

            if (reward == null)
            {
                anim.SetBool("Unknown", true);

                if (data.PreviewPeriodStart != null)
                {
                    var localeProvider = Finder.FindOrThrow<LocaleProvider>();
                    // "MMM d" gives an abbreviated month and day for the localized reveal message.
                    var dateText = localeProvider.LocalizeTime(data.PreviewPeriodStart.Value, "MMM d");
                    cardRevealText.text = L.LT("ranked.unknowncard.date", dateText);
                }
                else
                {
                    cardRevealText.text = L.LT("ranked.unknowncard.nodate");
                }
            }
            else
            {
                cardRevealText.text = string.Empty;
            }

            anim.SetBool("SeasonView", true);
            anim.SetTrigger("SeasonDecisionMade");

            var rank = Model.Current;
            rankText.text = rank.RankToName();

            var seasonProvider = Finder.FindOrThrow<RankSeasonProvider>();
            // The count comes from RankSeasonProvider, which throws if its ranks table has not
            // arrived yet.
            var cardCount = seasonProvider.GetMonthlyRewardCountForRank(rank);
            cardCountText.text = string.Format(L.LT("collection.monthlycard.cardsEarnedCounter"), cardCount);

            anim.SetInteger("CardInfo_CardCount", cardCount);

            // At least one card is always placed, so a count of 0 still shows a single card.
            // cardRoots needs at least count entries, one parent per card. Example: cardCount 3
            // places cards under cardRoots[0] to cardRoots[2].
            var count = Mathf.Max(cardCount, 1);
            var prefab = reward != null ? cardPrefab : unknownCardPrefab;

            for (int i = 0; i < count; ++i)
            {
                var instance = GameObjectUtil.Instantiate(prefab, cardRoots[i]);
                instance.transform.localEulerAngles = cardRotation;

                // Regular cards are bound to the reward's data
                if (reward != null)
                {
                    // The card prefab must carry a SubscriptionProvider, which receives the
                    // reward's composition.
                    instance.GetComponent<SubscriptionProvider>().Data = reward.Composition;
                    instance.AddComponent<MozProviderSourceMarkup>();
                }
            }

            anim.SetInteger("SeasonProgress_Rank", (int)rank.RankToConstellationName());
            anim.SetTrigger("SeasonProgress_Rank_Decided");

            monthlyCardOnboardingText.text = L.LT("ranked.timerdialog.milestoneRewards");
        }

        public void Event_SignalOpened()
        {
            opened = true;
            if (closeRequested)
                CloseCardInfo();
        }

        public void CloseCardInfo()
        {
            closeRequested = true;
            // Before opening, the trigger is skipped; closeRequested keeps the request so
            // Event_SignalOpened can replay it.
            if(opened)
                GetComponent<Animator>().SetTrigger("CardInfo_Close");
        }
    }
}

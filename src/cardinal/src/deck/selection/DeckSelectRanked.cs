/*
 * Mirrors SelectedVersusMode onto the versus controls. The casual and ranked buttons follow their
 * allow flags, the versus button is enabled when at least one of them is allowed, and the current
 * rank is shown as a number and an icon. Awake disables every button until the first model
 * arrives.
 */
namespace cardinal.src.deck.selection
{
    using cardinal.src.ranked;
    using cardinal.src.versus.UI;
    using UnityEngine;
    using UnityEngine.UI;

    public class DeckSelectRanked : Subscriber<SelectedVersusMode>
    {
        [SerializeField]
        private Selectable casualButton;

        [SerializeField]
        private Selectable rankedButton;

        [SerializeField]
        private Selectable versusButton;

        [SerializeField]
        private Text rankLabel;
        
        [SerializeField]
        private RankedIconImageLoader rankImage;

        private void Awake()
        {
            casualButton.interactable = false;
            rankedButton.interactable = false;
            versusButton.interactable = false;
        }

        protected override void modelChanged()
        {
            base.modelChanged();

            casualButton.interactable = model.AllowCasual;
            rankedButton.interactable = model.AllowRanked;
            rankLabel.text = RankUtil.RankToNumber(model.CurrentRank);
            rankImage.Load(model.CurrentRank);

            versusButton.interactable = model.AllowCasual || model.AllowRanked;
        }
    }
}

/*
 * Fills one bar of the mana curve: the bar takes its column from its own sibling index under its
 * parent and asks the model for that column's fill amount.
 */
namespace cardinal.src.cardsScreen
{
    using cardinal.src.cardsScreen.data;
    using UnityEngine;
    using UnityEngine.UI;

    public class ManaCurveBar : VersionedSubscriber<ManaCurveData>
    {
        // Inspector fields

        [SerializeField]
        private Image fill;

        // End inspector fields

        protected int siblingIndex;

        protected virtual void Awake()
        {
            this.fill.fillAmount = 0.0f;
        }

        protected override void dirtyUpdate()
        {
            // The sibling index is kept in a field so subclasses can reuse the same column number,
            // for example as a label.
            this.siblingIndex = this.transform.GetSiblingIndex();
            this.fill.fillAmount = this.model.GetFill(this.siblingIndex);
        }
    }
}

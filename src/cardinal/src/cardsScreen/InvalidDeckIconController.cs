/*
 * Shows the attached Image only while the deck validation model says the deck is invalid for the
 * Standard format and is not locked. The icon stays hidden until the first model change.
 */
namespace cardinal.src.cardsScreen
{
    using hydra.enums;
    using UnityEngine;
    using UnityEngine.UI;

    [RequireComponent(typeof(Image))]
    public class InvalidDeckIconController : Subscriber<DeckValidationData>
    {
        private Image invalidIcon;

        protected override void start()
        {
            this.invalidIcon = this.GetComponent<Image>();
            this.invalidIcon.enabled = false;
        }

        protected override void modelChanged()
        {
            base.modelChanged();
            this.invalidIcon.enabled = !model.IsValidFor(DeckFormat.Standard) && !model.Locked;
        }
    }
}

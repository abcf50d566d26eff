/*
 * Shows the attached Image exactly while the deck validation model reports the deck as locked. The
 * icon stays hidden until the first model change.
 */
namespace cardinal.src.cardsScreen
{
    using hydra.enums;
    using UnityEngine;
    using UnityEngine.UI;

    [RequireComponent(typeof(Image))]
    public class LockedDeckIconController : Subscriber<DeckValidationData>
    {
        private Image lockedIcon;

        protected override void start()
        {
            this.lockedIcon = this.GetComponent<Image>();
            this.lockedIcon.enabled = false;
        }

        protected override void modelChanged()
        {
            this.lockedIcon.enabled = model.Locked;
        }
    }
}

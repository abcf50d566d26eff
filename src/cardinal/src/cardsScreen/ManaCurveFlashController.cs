/*
 * Fires an animator trigger each time the mana curve model produces a new version, except on the
 * first dirty update. That first update only records that the initial data has arrived.
 */
namespace cardinal.src.cardsScreen
{
    using cardinal.src.cardsScreen.data;
    using UnityEngine;

    [RequireComponent(typeof(Animator))]
    public class ManaCurveFlashController : VersionedSubscriber<ManaCurveData>
    {
        // Inspector Fields

        [SerializeField]
        private string playTrigger = "MagickaFlash";

        // End inspector fields

        private Animator effectAnimator;
        private bool firstUpdateReceived;

        protected override void start()
        {
            base.start();
            this.effectAnimator = this.GetComponent<Animator>();
        }

        protected override void dirtyUpdate()
        {
            // The first update carries the initial curve, so skipping it means loading the data
            // doesn't fire the trigger; only later changes do.
            if (this.firstUpdateReceived)
            {
                this.effectAnimator.SetTrigger(this.playTrigger);
            }
            else
            {
                this.firstUpdateReceived = true;
            }
        }
    }
}

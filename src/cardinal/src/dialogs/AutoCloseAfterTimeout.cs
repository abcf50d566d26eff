/*
 * Closes the enclosing dialog once autoCloseDuration seconds have passed since the
 * DialogShouldAutoClose model last changed. Until the first change sets startTime, the NaN start
 * keeps the timer idle. A zero or negative duration disables it, and the close is requested at
 * most once.
 */
using cardinal.src.dialogs.dataComponents;
using UnityEngine;

namespace cardinal.src.dialogs
{
    public class AutoCloseAfterTimeout : Subscriber<DialogShouldAutoClose>
    {
        [SerializeField]
        private float autoCloseDuration = 10;

        private bool closeRequested;
        private float startTime = float.NaN;

        public AutoCloseAfterTimeout()
        {
        }

        protected override void modelChanged()
        {
            base.modelChanged();
            startTime = Time.time;
        }

        protected override void update()
        {
            base.update();

            if (!closeRequested && !float.IsNaN(startTime) && autoCloseDuration > 0 && Time.time > startTime + autoCloseDuration)
            {
                IDialog dialog = GetComponentInParent<IDialog>();
                dialog.Close();
                closeRequested = true;
            }
        }
    }
}

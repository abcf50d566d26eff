/*
 * Chooses which of two timers on the same composition, the prompt timer or the turn timer, a
 * player's timer display follows; the prompt timer wins when both qualify. Each read of
 * IsTimerDisplayActive or CurrentSeconds reruns that choice. TriggerTime, when above zero, ignores
 * a timer until its CurrentSeconds drops to that value or below. Version adds both timers'
 * versions, so a change in either raises this component's version too.
 */
using cardinal.match.data;
using solnerex.core.data.composition;

namespace cardinal.src.match.data {
    public class PlayerTimer : VersionedDataComponent {
        private NamedTimerData activeTimer;

        private float triggerTime = 0;
        
        public float TriggerTime {
            get { return triggerTime; }
            set {
                if (triggerTime != value) {
                    triggerTime = value;
                    markDirty();
                }
            }
        }

        private TurnTimerData turnTimer = null;
        private PromptTimerData promptTimer = null;

        protected override void attaching(DataComposition composition) {
            base.attaching(composition);

            // isActive reads both timers without a null check, so both must be present on the
            // composition.
            turnTimer = composition.GetOne<TurnTimerData>();
            promptTimer = composition.GetOne<PromptTimerData>();
        }

        public bool IsTimerDisplayActive {
            get {
                updateActiveTimer();
                return activeTimer != null;
            }
        }

        private float currentSeconds = 0;
        public float CurrentSeconds {
            get {
                updateActiveTimer();
                return currentSeconds;
            }
        }

        private void updateActiveTimer() {
            if (isActive(promptTimer)) {
                activeTimer = promptTimer;
                currentSeconds = activeTimer.CurrentSeconds;
            } else if (isActive(turnTimer)) {
                activeTimer = turnTimer;
                currentSeconds = activeTimer.CurrentSeconds;
            } else {
                // With neither timer qualifying, CurrentSeconds keeps the last value of the timer
                // that was active, and that value is never reset here.
                if (activeTimer != null) {
                    currentSeconds = activeTimer.CurrentSeconds;
                }
                activeTimer = null;
            }
        }

        private bool isActive(NamedTimerData timer) {
            if (timer.Enabled == false || timer.Running == false
                || timer.Exists == false || timer.MaxSeconds <= 0
                || timer.CurrentSeconds <= 0) {
                return false;
            }
            // Example: with triggerTime 10, a timer at 15 seconds is rejected and one at 8 passes
            // on.
            if (triggerTime > 0 && timer.CurrentSeconds > triggerTime) {
                return false;
            }

            // Example: MaxSeconds 30, triggerTime 10, CurrentSeconds 8 gives a limit of min(10,
            // 30) = 10, and 8 <= 10, so the timer is active.
            var triggerTresholdPlusCurrent = timer.MaxSeconds;
            if (triggerTime > 0) {
                triggerTresholdPlusCurrent = UnityEngine.Mathf.Min(triggerTime, triggerTresholdPlusCurrent);
            }

            return timer.CurrentSeconds <= triggerTresholdPlusCurrent;
        }

        public override ulong Version { 
            // Before attaching, the timer fields are null, so their versions are added only while
            // Attached.
            get { return base.Version + (Attached ? turnTimer.Version + promptTimer.Version : 0); } 
        }
    }
}

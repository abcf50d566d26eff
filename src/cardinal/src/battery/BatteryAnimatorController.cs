/*
 * Mirrors the battery's charging state and fill percentage into two Animator parameters every
 * frame. Both go through setters that skip unchanged values.
 */
using UnityEngine;
using solnerex.core.battery;

namespace cardinal.src.battery
{
    [RequireComponent(typeof(Animator))]
    public class BatteryAnimatorController : MonoBehaviour
    {
        private Animator animator;

        private bool _isCharging;
        private bool isCharging
        {
            set
            {
                // The backing field starts false, so the parameter is first written when charging
                // reads true.
                if (_isCharging != value)
                {
                    _isCharging = value;
                    animator.SetBool(chargingParam, _isCharging);
                }
            }
        }

        private float _fill;
        private float fill
        {
            set
            {
                // Approximately skips resends for float noise; the backing field starts at 0, so a
                // 0 reading on the first frame is not written.
                if (!Mathf.Approximately(_fill, value))
                {
                    _fill = value;
                    animator.SetFloat(fillParam, _fill);
                }
            }
        }

        [SerializeField]
        private string chargingParam = "ChargeIndicator";

        [SerializeField]
        private string fillParam = "PowerFill";

        /// <summary>
        /// The animator is fetched in Start, and the setters depend on it; Update always runs after
        /// Start.
        /// </summary>
        void Start()
        {
            animator = GetComponent<Animator>();
        }

        void Update()
        {
            isCharging = BatteryLevel.IsCharging();
            fill = BatteryLevel.GetPercent();
        }
    }
}

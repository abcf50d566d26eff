/*
 * Drives a float parameter on every child Animator from how close the first active press is to
 * this object on screen. The value eases toward its target each frame, rising by at most
 * speedLimitIn and falling by at most speedLimitOut per frame.
 */
using solnerex.core.input;
using UnityEngine;

namespace cardinal.src.match.effects {
    public class CursorProximityAnimator : MonoBehaviour {
        private InputManager input;
        private Animator[] animators;

        [SerializeField] private string propertyName = "Glow";
        [SerializeField, Range(0, 1024)] private int maxActiveDistance = 150;
        [SerializeField, Range(0, 1)] private float speedLimitIn = .05f;
        [SerializeField, Range(0, 1)] private float speedLimitOut = .0025f;
        
        private float deltaPercent;
 
        private void Start() {
            input = InputManager.Find();
            animators = GetComponentsInChildren<Animator>();
        }

        private void Update() {
            var percent = 0f;

            if (input.Presses.Count > 0) {
                var cardCenter = Camera.main.WorldToScreenPoint(transform.position);
                var pressPos = input.Presses[0].Current.Position;
                var distance = Vector2.Distance(cardCenter, pressPos);
                // Example: maxActiveDistance 150 and a press 75 pixels away gives 1 - 0.5 = 0.5;
                // at 150 or more it is 0. With no press the target stays 0.
                percent = 1 - Mathf.Clamp01(distance / maxActiveDistance);
            }
            
            if (percent > deltaPercent) {
                // Example: at 0.2 with target 0.5 and speedLimitIn 0.05, the value becomes 0.25
                // this frame.
                deltaPercent = Mathf.Min(percent, deltaPercent + speedLimitIn);
            } else if (percent < deltaPercent) {
                deltaPercent = Mathf.Max(percent, deltaPercent - speedLimitOut);
            }
            
            updateAnimators();
        }

        private void updateAnimators() {
            for (var i = 0; i < animators.Length; i++) {
                animators[i].SetFloat(propertyName, deltaPercent);
            }
        }
    }
}

using UnityEngine;

namespace cardinal.match.commands {
    /// <summary>
    /// Shakes the camera it sits on: each Shake moves it about its resting place by up to
    /// amount times strengthPerAmount, fading to rest over duration seconds. A new shake replaces
    /// the one running.
    /// </summary>
    public class CameraShake : MonoBehaviour {
        [SerializeField]
        private float strengthPerAmount = 0.05f;
        [SerializeField]
        private float duration = 0.4f;

        private Vector3 rest;
        private float strength;
        private float remaining;

        public void Shake(int amount) {
            if (remaining <= 0f) {
                rest = transform.localPosition;
            }
            strength = amount * strengthPerAmount;
            remaining = duration;
        }

        private void Update() {
            if (remaining <= 0f) {
                return;
            }
            remaining -= Time.deltaTime;
            if (remaining <= 0f) {
                transform.localPosition = rest;
                return;
            }
            Vector2 offset = Random.insideUnitCircle * (strength * remaining / duration);
            transform.localPosition = rest + new Vector3(offset.x, offset.y, 0f);
        }
    }
}

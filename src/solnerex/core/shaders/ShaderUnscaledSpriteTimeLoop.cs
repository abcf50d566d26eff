/*
 * Drives a looping "_SafeTime" shader value on the attached UI Image's material with
 * Time.unscaledDeltaTime, so the loop ignores time scale. The sum wraps into [0, duration). The
 * written value is safeTime / (duration * loopTo), which runs from 0 toward 1 / loopTo. When the
 * material changes, duration may come from the material float named by durationOverrideName.
 */
using UnityEngine;
using UnityEngine.UI;

namespace solnerex.core.shaders {
    [RequireComponent(typeof(Image))]
    public class ShaderUnscaledSpriteTimeLoop : MonoBehaviour {
        private float safeTime;
        private Image attachedImage;
        private Material material;
        [SerializeField] private string durationOverrideName = string.Empty;
        [SerializeField] private float duration = 1f;
        [SerializeField] private float loopTo = 1f;

        private void OnEnable() {
            attachedImage = GetComponent<Image>();
        }

        private void Update() {
            if (material != attachedImage.material) {
                material = attachedImage.material;
                OverrideDuration();
            }

            safeTime = Mathf.Repeat(safeTime + Time.unscaledDeltaTime, duration);
            // With duration 2 and loopTo 2, safeTime 1 writes 1 / (2 * 2) = 0.25.
            material.SetFloat("_SafeTime", safeTime / (duration * loopTo));
        }

        private void OverrideDuration() {
            if (!string.IsNullOrEmpty(durationOverrideName) && material.HasProperty(durationOverrideName)) {
                duration = material.GetFloat(durationOverrideName);
            }
        }

        private void OnDestroy() {
        }
    }
}

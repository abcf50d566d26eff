/*
 * Drives a looping "_SafeTime" shader value on the attached UI Image's material, using scaled game
 * time. Each frame adds Time.deltaTime and wraps the sum into [0, duration). It then writes
 * safeTime / duration * loopTo, which rises from 0 toward loopTo and starts again. When the
 * Image's material changes, duration may be read from the material float named by
 * durationOverrideName.
 */
using UnityEngine;
using UnityEngine.UI;

namespace solnerex.core.shaders {
    [RequireComponent(typeof(Image))]
    public class ShaderSpriteTimeLoop : MonoBehaviour {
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

            safeTime = Mathf.Repeat(safeTime + Time.deltaTime, duration);
            // With duration 2 and loopTo 1, safeTime 1.5 writes 1.5 / 2 * 1 = 0.75.
            material.SetFloat("_SafeTime", safeTime / duration * loopTo);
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

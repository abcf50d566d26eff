/*
 * Drives a looping "_SafeTime" shader value on the attached Renderer's material with
 * Time.unscaledDeltaTime, so the loop ignores time scale. The sum wraps into [0, duration). The
 * written value is safeTime / (duration * loopTo), which runs from 0 toward 1 / loopTo. When the
 * material changes, duration may come from the material float named by durationOverrideName.
 * OnDestroy destroys the last material read.
 */
using UnityEngine;

namespace solnerex.core.shaders {
    [RequireComponent(typeof(Renderer))]
    public class ShaderUnscaledTimeLoop : MonoBehaviour {
        private float safeTime;
        private Renderer attachedRenderer;
        private Material material;
        [SerializeField] private string durationOverrideName = string.Empty;
        [SerializeField] private float duration = 1f;
        [SerializeField] private float loopTo = 1f;

        private void OnEnable() {
            attachedRenderer = GetComponent<Renderer>();
        }

        private void Update() {
            if (material != attachedRenderer.material) {
                material = attachedRenderer.material;
                OverrideDuration();
            }

            safeTime = Mathf.Repeat(safeTime + Time.unscaledDeltaTime, duration);
            // With duration 1 and loopTo 4, safeTime 0.5 writes 0.5 / (1 * 4) = 0.125.
            material.SetFloat("_SafeTime", safeTime / (duration * loopTo));
        }

        private void OverrideDuration() {
            if (!string.IsNullOrEmpty(durationOverrideName) && material.HasProperty(durationOverrideName)) {
                duration = material.GetFloat(durationOverrideName);
            }
        }

        private void OnDestroy() {
            if (material != null) {
                Destroy(material);
            }
        }
    }
}

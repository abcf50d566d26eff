/*
 * Drives a looping "_SafeTime" shader value on the attached Renderer's material, using scaled game
 * time. Each frame adds Time.deltaTime, wraps the sum into [0, duration), and writes safeTime /
 * duration * loopTo, which rises from 0 toward loopTo. When the material changes, duration may
 * come from the material float named by durationOverrideName. OnDestroy destroys the material last
 * read from the Renderer.
 */
using UnityEngine;

namespace solnerex.core.shaders {
    [RequireComponent(typeof(Renderer))]
    public class ShaderTimeLoop : MonoBehaviour {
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

            safeTime = Mathf.Repeat(safeTime + Time.deltaTime, duration);
            // With duration 4 and loopTo 2, safeTime 1 writes 1 / 4 * 2 = 0.5.
            material.SetFloat("_SafeTime", safeTime / duration * loopTo);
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

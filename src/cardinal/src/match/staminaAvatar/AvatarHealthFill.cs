/*
 * Draws a radial health arc by writing start and end angles into the renderer's material every
 * frame, in edit mode as well as play mode. The end angle moves from emptyAngleRadians toward
 * fullAngleRadians in proportion to Health over maxHealth. Reset makes a freshly added component
 * start full.
 */
using solnerex.core;
using UnityEngine;
using UnityEngine.Serialization;

namespace cardinal.src.match.staminaAvatar
{
    [RequireComponent(typeof(Renderer))]
    [ExecuteInEditMode]
    public class AvatarHealthFill : MonoBehaviour
    {
        private Renderer attachedRenderer;
        private Material cachedMaterial;

        [SerializeField]
        private int maxHealth = 30;

        public int Health = 100;

        #region looks
        [SerializeField]    private float emptyAngleRadians = 2.618f;
        [SerializeField]    private float fullAngleRadians = -2.618f;
        #endregion

        private void Reset()
        {
            Health = maxHealth;
        }

        private void Awake()
        {
            attachedRenderer = GetComponent<Renderer>();
            updateShader();
        }

        private void Update()
        {
            updateShader();
        }

        private void OnDestroy()
        {
            if(cachedMaterial != null && Application.isPlaying)
            {
                Destroy(cachedMaterial);
                cachedMaterial = null;
            }
        }

        private void updateShader()
        {
            if(attachedRenderer != null)
            {
                if(cachedMaterial == null)
                {
                    // In play mode, Renderer.material returns a per-renderer instance, which
                    // OnDestroy destroys; in edit mode sharedMaterial is used, so editor previews
                    // write to the shared material asset.
                    if(Application.isPlaying)
                    {
                        cachedMaterial = attachedRenderer.material;
                    }
                    else
                    {
                        cachedMaterial = attachedRenderer.sharedMaterial;
                    }
                }

                float angleRange = fullAngleRadians - emptyAngleRadians;

                float percent;
                // These explicit bounds also cover a maxHealth of zero: any positive Health shows
                // full, with no division.
                if(Health <= 0)
                    percent = 0;
                else if(Health > maxHealth)
                    percent = 1;
                else
                    percent = Mathf.Clamp01((float)Health / maxHealth);

                cachedMaterial.SetFloat("_StartingAngle", emptyAngleRadians);
                // For example, Health 15 of 30 gives percent 0.5 and an ending angle of 2.618 +
                // 0.5 × -5.236 = 0.
                cachedMaterial.SetFloat("_EndingAngle", emptyAngleRadians + (percent * angleRange));
            }
        }
    }
}

/*
 * Merges the meshes of registered MeshPiece objects into one generated mesh shown on
 * combinedTransform. Each LateUpdate sums the pieces' versions and rebuilds only when that sum
 * differs from the last one built. It skips the rebuild while the combiner's world scale is near
 * zero on any axis. A rebuild bakes each visible piece's world matrix into the combined object's
 * local space, then destroys the previous generated mesh and replaces it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.rendering
{
    public class MeshCombiner : MonoBehaviour
    {
        [SerializeField]
        private Transform combinedTransform;

        private MeshFilter combinedFilter;
        private Transform localTransform;

        private Mesh generatedMesh;
        private readonly List<MeshPiece> pieces = new List<MeshPiece>();
        private readonly List<CombineInstance> combinedMeshesInfo = new List<CombineInstance>();

        private bool initialized;
        /// <summary>
        /// Sum of piece versions at the last rebuild. It starts at 0, so pieces whose versions sum
        /// to 0 are not built until a version changes.
        /// </summary>
        private ulong cachedVersion;

        private void Awake()
        {
            localTransform = transform;
        }

        private void Start()
        {
            init();
        }

        private void OnEnable()
        {
            init();
        }

        /// <summary>
        /// Called from both Start and OnEnable. The flag makes the setup run once, whichever call
        /// comes first.
        /// </summary>
        private void init()
        {
            if (!initialized)
            {
                combinedFilter = combinedTransform.gameObject.GetComponentForced<MeshFilter>();
                combinedTransform.gameObject.GetComponentForced<MeshRenderer>();

                initialized = true;
            }
        }

        private void OnDestroy()
        {
            if (generatedMesh != null)
            {
                // Generated meshes are not freed along with the component, so the last one is
                // destroyed here.
                Destroy(generatedMesh);
            }

            pieces.Clear();
        }

        public void RegisterPiece(MeshPiece meshPiece)
        {
            pieces.Add(meshPiece);
        }

        private ulong currentVersion
        {
            get
            {
                ulong sum = 0;
                for (int i = 0; i < pieces.Count; ++i)
                {
                    // For example, versions 3 and 4 sum to 7, and bumping either one changes the
                    // sum and triggers a rebuild.
                    sum += pieces[i].Version;
                }
                return sum;
            }
        }

        private void LateUpdate()
        {
            RebuildIfNeeded();
        }

        /// Division by zero in scale will cause nan meshes which cannot be seen.  This guarantees those kind of scales are avoided.
        private bool hasZeroAxis(Vector3 scale)
        {
            return Mathf.Abs(scale.x) <= 0.01f || Mathf.Abs(scale.y) <= 0.01f || Mathf.Abs(scale.z) <= 0.01f;
        }

        public void RebuildIfNeeded()
        {
            // Destroyed pieces compare equal to null in Unity and are dropped before the versions
            // are summed.
            pieces.RemoveAll(p => p == null);
            ulong version = currentVersion;

            var rebuild = cachedVersion != version;
            var lossyScale = localTransform.lossyScale;
            if (rebuild && !hasZeroAxis(lossyScale))
            {
                // Updated only when a rebuild actually happens, so a rebuild skipped because of
                // zero scale is retried on a later frame.
                cachedVersion = version;

                updateCombinedMesh();
            }
        }

        private void updateCombinedMesh()
        {
            for (int i = 0; i < pieces.Count; i++)
            {
                MeshPiece mp = pieces[i];

                if (mp.Visible)
                {
                    CombineInstance ci = default(CombineInstance);
                    ci.mesh = mp.Mesh;
                    // The piece's world matrix, multiplied by the inverse of the combined
                    // transform, puts its vertices in the combined object's local space.
                    ci.transform = combinedTransform.worldToLocalMatrix * mp.LocalToWorldTranslation;

                    combinedMeshesInfo.Add(ci);
                }
            }
            
            if (generatedMesh != null)
            {
                Destroy(generatedMesh);
            }

            generatedMesh = new Mesh();
            combinedFilter.mesh = generatedMesh;

            if (combinedMeshesInfo.Count > 0)
            {
                combinedFilter.mesh.CombineMeshes(combinedMeshesInfo.ToArray());
            }

            // Cleared so that the next rebuild starts from an empty list.
            combinedMeshesInfo.Clear();
        }
    }
}

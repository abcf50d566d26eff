/*
 * Tints the transition cinema by adventure mode, then plays an animator-driven exit and waits for
 * the animation to report back through OutroComplete.
 */
using System.Collections;

using cardinal.adventure;

using UnityEngine;

namespace cardinal.src.scenes.transitions {
    /// <inheritdoc />
    public class AdventureStoreHandleSceneTransition : HandleSceneTransition {
        [SerializeField]
        private Material pveMaterial;
        [SerializeField]
        private Material pvpMaterial;
        [SerializeField]
        private Material chaosMaterial;
        [SerializeField]
        private GameObject CinemaTarget;
        

        private bool outroComplete;

        protected override void awake() {

            AdventureModes? selected = AdventureProvider.Find().SelectedMode;
            Material material;
            // Conquest uses the pvp material and Chaos the chaos one. Quest, a null selection or
            // any other mode falls through to the pve material.
            switch(selected) {
                case AdventureModes.Chaos:
                    material = chaosMaterial;
                    break;
                case AdventureModes.Conquest:
                    material = pvpMaterial;
                    break;
                case AdventureModes.Quest:
                default:
                    material = pveMaterial;
                    break;
            }
            CinemaTarget.GetComponent<Renderer>().material = material;
        }
        /// <inheritdoc />
        protected override IEnumerator fadeOut(SceneTransitionType targetSceneType) {
            // Cleared first so that a completion left over from an earlier exit cannot end the
            // wait at once.
            outroComplete = false;
            GetComponent<Animator>().SetTrigger("ExitScene");
            while(!outroComplete) {
                yield return null;
            }
        }

        /// <summary>
        /// Only this setter ends the fadeOut wait. Until something calls it, the coroutine keeps
        /// yielding every frame.
        /// </summary>
        public void OutroComplete() {
            outroComplete = true;
        }
    }
}

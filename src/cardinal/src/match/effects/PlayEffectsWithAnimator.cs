/*
 * Reports effects as complete once layer 0 of the assigned Animator is in the state named by
 * lastState, and exposes this object's GameObject and Transform through IGameObject.
 */
using hydra.match.effects;
using UnityEngine;

namespace cardinal.src.match.effects {
    public class PlayEffectsWithAnimator : MonoBehaviour, IPlayEffects, IGameObject {
        [SerializeField] private Animator animator = null;
        [SerializeField] private string lastState = "done";

        #region IPlayEffects implementation

        bool IPlayEffects.EffectsComplete => animator.GetCurrentAnimatorStateInfo(0).IsName(lastState);

        #endregion

        #region IGameObject implementation

        GameObject IGameObject.gameObject => gameObject;
        Transform IGameObject.transform => transform;

        #endregion
    }
}

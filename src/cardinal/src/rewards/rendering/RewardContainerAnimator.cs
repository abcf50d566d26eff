/*
 * Wraps the container's Animator. Drop and Open set its triggers, and SetDrop picks a drop variant
 * when the controller has one. Four callback methods each invoke only their matching UnityEvent.
 * Reward3DController listens to the drop-complete, show-reward, dust and flash events to advance
 * its states and play effects. OnDestroy removes every listener from all five events.
 */
using UnityEngine;

namespace cardinal.src.rewards.rendering
{
    [RequireComponent(typeof (Animator))]
    public class RewardContainerAnimator : MonoBehaviour
    {
        private Animator animator;

        #region Event Stuff

        [SerializeField] private UnityEngine.Events.UnityEvent _onDropComplete = new UnityEngine.Events.UnityEvent();
        [SerializeField] private UnityEngine.Events.UnityEvent _onOpen = new UnityEngine.Events.UnityEvent();
        [SerializeField] private UnityEngine.Events.UnityEvent _onShowReward = new UnityEngine.Events.UnityEvent();
        [SerializeField] private UnityEngine.Events.UnityEvent _onFlashEffect = new UnityEngine.Events.UnityEvent();
        [SerializeField] private UnityEngine.Events.UnityEvent _onDustEffect = new UnityEngine.Events.UnityEvent();

        public UnityEngine.Events.UnityEvent onDropComplete{get{return _onDropComplete;}}
        public UnityEngine.Events.UnityEvent onOpen{get{return _onOpen;}}
        public UnityEngine.Events.UnityEvent onShowReward{get{return _onShowReward;}}
        public UnityEngine.Events.UnityEvent onFlashEffect{get{return _onFlashEffect;}}
        public UnityEngine.Events.UnityEvent onDustEffect{get{return _onDustEffect;}}

        #endregion Event Stuff

        #region Unity Methods

        private void Awake()
        {
            // RequireComponent ensures an Animator is present. This call throws rather than leave
            // animator null.
            GameObjectUtil.GetComponentOrThrow(gameObject, out animator);
        }

        #region Destruction

        private void OnDestroy()
        {
            onDropComplete.RemoveAllListeners();
            onOpen.RemoveAllListeners();
            onShowReward.RemoveAllListeners();
            onFlashEffect.RemoveAllListeners();
            onDustEffect.RemoveAllListeners();
        }

        #endregion

        #endregion

        #region Public Methods

        public void ForceUpdate()
        {
            // Evaluates the animator once with zero delta without advancing time.
            animator.Update(0);
        }

        public void Drop()
        {
            // A fresh value in [0, 1] is set before the trigger, so the drop transition reads a
            // new random value each time.
            setRandomFloat();
            animator.SetTrigger("DropTrigger");
        }

        public void Open()
        {
            // onOpen fires before the trigger is set.
            onOpen.Invoke();
            animator.SetTrigger("OpenTrigger");
        }

        public void SetDrop(int i)
        {
            // DropInt is only set when the animator controller defines it, so containers without
            // drop variants ignore SetDrop.
            if (AnimationUtil.HasParameter(animator, "DropInt"))
            {
                animator.SetInteger("DropInt", i);
            }
        }

        private void setRandomFloat()
        {
            animator.SetFloat("Random0to1", UnityEngine.Random.value);
        }

        #endregion

        #region UnityAnimatorCallbacks

        public void SignalDropComplete()
        {
            onDropComplete.Invoke();
        }

        public void ShowReward()
        {
            onShowReward.Invoke();
        }

        public void FlashEffect()
        {
            onFlashEffect.Invoke();
        }

        public void DustEffect()
        {
            onDustEffect.Invoke();
        }

        #endregion
    }
}

/*
 * Animates a login progress slider toward the progress in its model. A model change sets a target,
 * and each frame the slider moves toward it at a rate where filling from 0 to 1 takes at least
 * minFillTime seconds. LoginProgressData clamps progress to 0..1 and adds its two localized
 * strings' versions to its own. Close fires the close triggers.
 */
using solnerex.core.localization;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.login
{
    public class LoginProgress : VersionedView<LoginProgressData>
    {
        private const int MIN_PROGRESS_FPS = 30;
        
        [SerializeField]
        private Slider fill = null;
        [SerializeField]
        private float minFillTime = 1;
        [SerializeField]
        private Animator animator = null;

        private float targetFill = 0;

        public bool Animating
        {
            get
            {
                // Stays true while the first layer's state is unfinished or in transition, or
                // while the CloseRequested flag reads true.
                return animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f || animator.IsInTransition(0) || animator.GetBool("CloseRequested");
            }
        }

        private void Awake()
        {
            fill.value = 0;
        }

        private void OnDisable()
        {
            // Both values are reset, so a re-enabled view refills from empty.
            fill.value = 0;
            targetFill = 0;
        }

        protected override void dirtyUpdate()
        {
            targetFill = Model.Progress;
        }

        protected override void Update()
        {
            base.Update();
            if (fill.value != targetFill)
            {
                // Frame time is capped at 1/30 s, so a long frame cannot jump the bar. With
                // minFillTime 1, a 0.1 s frame moves it only 0.0333.
                fill.value = Mathf.MoveTowards(fill.value, targetFill, Mathf.Min(Time.deltaTime, 1f / MIN_PROGRESS_FPS) / minFillTime);
            }
        }
        
        public void Close()
        {
            animator.SetTrigger("CloseRequested");
            animator.SetTrigger("ReadyToClose");
        }

        public bool ReadyToHide => true;
    }
    
    public class LoginProgressData : VersionedModel
    {
        public readonly LocalizedString Title = new LocalizedString();
        public readonly LocalizedString Message = new LocalizedString();

        private float progress = 0;
        public float Progress
        {
            get { return progress; }
            set
            {
                // For example, 1.4 is stored as 1, and setting the current value again does not
                // mark the model dirty.
                value = Mathf.Clamp01(value);
                if (progress != value)
                {
                    progress = value;
                    markDirty();
                }
            }
        }

        public override ulong Version => base.Version + Title.Version + Message.Version;
    }
}

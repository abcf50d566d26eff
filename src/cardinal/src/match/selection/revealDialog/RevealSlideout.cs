/*
 * Drives a slideout animator from the reveal model's state through two bools, and raises
 * onSlideoutOpen whenever the applied state is Open. Awake applies the Off state. Start waits for
 * the RevealControl and takes its model. Update applies the model state only when the version
 * changes and the entities are not made up only of discard-pile cards. Maximize and Minimize
 * forward to the model and do nothing before it is set.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using solnerex.core;
using hydra.match;
using UnityEngine;
using UnityEngine.Events;

namespace cardinal.src.match.selection.revealDialog
{
    /// <summary>
    /// A renderer for a RevealModel. Controls an animator wrapping a slideout
    /// transition.
    /// </summary>
    [RequireComponent(typeof(Animator))]
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "MonoBehaviour")]
    [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Intended for Unity")]
    public class RevealSlideout : MonoBehaviour
    {
        private const string MINIMIZED = "Minimized";
        private const string OPEN = "Open";

        private Animator animator;

        private RevealModel model;
        /// <summary>
        /// Starts at zero; compared with the model version to skip frames with no change.
        /// </summary>
        private ulong cached;

        [SerializeField]
        private UnityEvent onSlideoutOpen = new UnityEvent();

        private void Awake()
        {
            GameObjectUtil.GetComponentOrThrow(this, out animator);
            this.updateAnimator(RevealState.Off);
        }

        private IEnumerator Start()
        {
            RevealControl control = Finder.FindOrThrow<RevealControl>();

            while (!control.Initialized)
            {
                yield return null;
            }

            this.model = control.Model;
        }

        public void Maximize()
        {
            if (this.model != null)
            {
                this.model.Maximize();
            }
        }

        public void Minimize()
        {
            if (this.model != null)
            {
                this.model.Minimize();
            }
        }

        private void Update()
        {
            if (this.model != null &&
                cached != this.model.Version)
            {
                cached = model.Version;

                // An empty list counts as having non-discards, so a state with no entities, such
                // as Off after the list clears, still reaches the animator. A list made only of
                // discard-pile cards leaves the animator as it was.
                bool hasNonDiscards = this.model.Entities.Count == 0;
                for (int i = 0; i < this.model.Entities.Count; i++)
                {
                    if (!this.model.Entities[i].Parent.IsDiscard())
                    {
                        hasNonDiscards = true;
                        break;
                    }
                }

                if (hasNonDiscards)
                {
                    this.updateAnimator(this.model.State);
                }
            }
        }

        private void updateAnimator(RevealState state)
        {
            // Off sets both bools false, Minimized sets both true, and Open sets Minimized false
            // and Open true.
            this.animator.SetBool(MINIMIZED, state == RevealState.Minimized);
            this.animator.SetBool(OPEN, state != RevealState.Off);
            if (state == RevealState.Open)
            {
                // Raised on every applied update while Open, including version changes that did
                // not change the state.
                onSlideoutOpen.Invoke();
            }
        }
    }
}

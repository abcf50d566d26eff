/*
 * Drives an Animator on a button skin from the state of the nearest SkinnedButton above it in the
 * hierarchy, firing one of four configured triggers for each state. It subscribes to the button's
 * state-change event in Start and again on each later enable, and unsubscribes on disable and
 * destroy. Each time it subscribes it replays the button's current state, so the animation matches
 * without waiting for a change. Before setting a trigger it clears all four, so only the newest
 * request is pending.
 */
using core.ui.ugui;
using solnerex.core.util;
using UnityEngine;
using UnityEngine.UI;

namespace core.ui.ugui
{
    [RequireComponent(typeof(Animator))]
    public class AnimatedButtonSkin : MonoBehaviour
    {
        [SerializeField]
        private AnimationTriggers triggers;

        [SerializeField]
        private bool logging;

        private Animator skinAnimator;
        private SkinnedButton button;

        /// <summary>
        /// Set at the end of Start; the first OnEnable runs before Start has looked up the button,
        /// so OnEnable and OnDisable use this flag to skip that early call.
        /// </summary>
        private bool started;
        
        private void Awake()
        {
            this.skinAnimator = GetComponent<Animator>();

            this.resetTriggers();
        }
        
        private void Start()
        {
            this.button = GetComponentInParent<SkinnedButton>();
            
            if(this.button == null)
            {
                Debug.LogError("AnimatedButtonSkin could not find a SkinnedButton parent!", this);
                // Disabling the component stops further work when no button is found; started is
                // still set below.
                enabled = false;
            }
            else
            {
                this.button.onStateChange.AddListener(this.handleState);
                // Applies the current state at once, since the event fires only on later changes.
                this.handleState(this.button.State);
            }

            this.started = true;
        }

        private void OnEnable()
        {
            if(this.started)
            {
                // Re-subscribing on a later enable pairs with the removal in OnDisable, and the
                // replayed state covers changes that happened while disabled.
                this.button.onStateChange.AddListener(this.handleState);
                this.handleState(this.button.State);
            }
        }

        private void OnDisable()
        {
            if(this.started)
            {
                this.button.onStateChange.RemoveListener(this.handleState);
            }
        }

        private void OnDestroy()
        {
            // The button is still null if the object is destroyed before Start or if no parent
            // button was found.
            if(this.button != null)
            {
                this.button.onStateChange.RemoveListener(this.handleState);
            }
        }
        
        private void handleState(ButtonStates state)
        {
            // Trigger changes are skipped while the object is inactive in the hierarchy; OnEnable
            // replays the state when it becomes active again.
            if (gameObject.activeInHierarchy)
            {
                string trigger;

                // Any state other than Disabled, Down and Over, including Up, maps to the normal
                // trigger.
                switch(state)
                {
                    case ButtonStates.Disabled:
                        trigger = this.triggers.disabledTrigger;
                        break;
                    case ButtonStates.Down:
                        trigger = this.triggers.pressedTrigger;
                        break;
                    case ButtonStates.Over:
                        trigger = this.triggers.highlightedTrigger;
                        break;
                    default:
                        trigger = this.triggers.normalTrigger;
                        break;
                }

                // An empty trigger name leaves the animator untouched, so a state can be left
                // unanimated by leaving its field blank.
                if (!string.IsNullOrEmpty(trigger))
                {
                    if (this.logging)
                    {
                        Debug.LogFormat("Dirty! State: {0}", state);
                    }
                    // Clearing all four first means a trigger from an earlier state that the
                    // Animator has not consumed yet cannot fire after this one.
                    this.resetTriggers();
                    this.skinAnimator.SetTrigger(trigger);
                }
            }
        }

        private void resetTriggers()
        {
            this.skinAnimator.ResetTrigger(this.triggers.normalTrigger);
            this.skinAnimator.ResetTrigger(this.triggers.pressedTrigger);
            this.skinAnimator.ResetTrigger(this.triggers.highlightedTrigger);
            this.skinAnimator.ResetTrigger(this.triggers.disabledTrigger);
        }
    }
}

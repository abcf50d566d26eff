/*
 * Base class for animated menu dialogs and the navigation between them. Show and Hide drive an
 * Animator's Visible flag, and Hide deactivates the object once the Hidden state is reached. Goto
 * hides this dialog, waits briefly with clicks blocked, shows the target and records this dialog
 * as the target's return point. GoBack follows those return links back, Push opens a modal dialog
 * on top, and ThenContinueTo queues a next dialog that ContinueOrHide or ContinueOrGoto later
 * moves to.
 */
using UnityEngine;
using System.Collections;
using solnerex.core.commands;
using System.Collections.Generic;
using cardinal;
using zen.src.match;
using solnerex.core;
using zen.match;
using zen.src.match.offlinePlay;
using zen.src.challenges;
using zen.src.preferences;
using solnerex.core.settings;
using System;
using System.Linq;
using zen.src.matchMaking.commands;
using solnerex.core.ids;
using solnerex.core.account;
using solnerex.core.match;
using hydra;
using solnerex.core.data;
using solnerex.core.notifications;

namespace zen.src.menus
{
    public abstract class DialogRenderer : MonoBehaviour
    {
        [SerializeField]
        protected Animator animator = null;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static DialogRenderer _top;
        public static DialogRenderer Top
        {
            get { return _top; }
            private set { _top = value; }
        }

        public static bool IsOpen<T>() where T: DialogRenderer
        {
            // True if any found instance of T has its animator object active, whether or not its
            // show animation has finished.
            return UnityEngine.Object.FindObjectsOfType<T>().Any(dialog => dialog.animator.gameObject.activeInHierarchy);
        }
        
        /// <summary>
        /// continueTo and postContinue are set by ThenContinueTo and cleared at the start of each
        /// goto. returnTo is where GoBack leads, and isModal marks dialogs opened by Push or
        /// reached from one by Goto.
        /// </summary>
        private DialogRenderer continueTo = null;
        private Action postContinue = null;
        private DialogRenderer returnTo = null;
        private bool isModal = false;
        
        public bool Visible
        {
            get { return animator.GetBool("Visible"); }
        }
        
        public virtual IEnumerator Show()
        {
            transform.SetAsLastSibling();
            animator.gameObject.SetActive(true);
            animator.SetBool("Visible", true);
            Top = this;
            isModal = false;
            yield break;
        }

        public virtual void Hide()
        {
            animator.SetBool("Visible", false);

            StartCoroutine(DisableObject(animator, "Hidden"));
        }

        IEnumerator DisableObject(Animator animator, string targetState)
        {
            // Waits frame by frame until the animator reaches the named state or its object is
            // already inactive, then switches the object off.
            while (animator.gameObject.activeInHierarchy && !animator.GetCurrentAnimatorStateInfo(0).IsName(targetState))
            {
                yield return null;
            }

            animator.gameObject.SetActive(false);
        }

        protected bool Busy
        {
            get 
            {
                // True while the current state has not finished its first pass (normalized time up
                // to 1) or while a transition is running.
                return animator.GetCurrentAnimatorStateInfo(0).normalizedTime <= 1f || animator.IsInTransition(0);
            }
        }

        IEnumerator gotoInternal<T>(T dialog, bool setReturnTo = true) where T : DialogRenderer
        {
            continueTo = null;
            postContinue = null;
            if (setReturnTo)
            {
                dialog.returnTo = this;
            }
            var shield = Finder.FindOrThrow<ClickShield>();
            // Clicks stay blocked from before the hide until the target's Show has finished.
            shield.DisableClicks();

            Hide();
            yield return waitForGoto();

            yield return dialog.Show();
            shield.EnableClicks();
        }

        public T Goto<T>(bool skipOnReturn = false) where T : DialogRenderer
        {
            var target = Finder.FindOrThrow<T>();

            if (target != this)
            {
                // The target inherits this dialog's modality, which GoBack uses to decide whether
                // simply to hide.
                target.isModal = isModal;
                CommandUtil.Execute(gotoInternal(target).WithBlockingInputContext());
                
                // With skipOnReturn, the target's return point becomes this dialog's own return
                // point, one step further back.
                if (skipOnReturn && returnTo != null)
                {
                    target.returnTo = returnTo;
                }
            }

            return target;
        }
        
        public T Push<T>() where T : DialogRenderer
        {
            var target = Finder.FindOrThrow<T>();
            var currentTop = Top;
            CommandUtil.Execute(target.Show());
            // Show assigns Top to itself, so the value saved before the call is written back here.
            Top = currentTop;
            target.isModal = true;

            return target;
        }
        
        public T ThenContinueTo<T>(Action postContinue = null) where T : DialogRenderer
        {
            var target = Finder.FindOrThrow<T>();
            continueTo = target;
            this.postContinue = postContinue;
            return target;
        }
        
        IEnumerator waitForGoto()
        {
            // Uses unscaled time, so the 0.2 second delay still runs out when Time.timeScale is 0.
            float timeToWait = Time.unscaledTime + 0.2f;

            while (Time.unscaledTime < timeToWait)
            {
                yield return null;
            }
        }
        
        public Coroutine AndWait()
        {
            return StartCoroutine(waitForGoto());
        }

        public virtual void GoBack()
        {
            // Skips interstitial dialogs in the return chain. After more than 100 steps returnTo
            // is cleared, which ends the loop because null is not an IInterstitial.
            int nestedCall = 0;
            while (returnTo is IInterstitial)
            {
                returnTo = returnTo.returnTo;
                ++nestedCall;
                if (nestedCall > 100)
                {
                    returnTo = null;
                }
            }

            if (returnTo != null && returnTo != this)
                CommandUtil.Execute(gotoInternal(returnTo, false).WithBlockingInputContext());

            else
            {
                // With no usable return point, a modal dialog just hides. Otherwise a
                // DefaultDialogRenderer is shown if one exists, and if none exists this dialog
                // hides.
                if (isModal) {
                    Hide();
                }
                else if (Finder.TryFind<DefaultDialogRenderer>() != null)
                    Goto<DefaultDialogRenderer>();

                else
                    Hide();
            }

            // Each return link is used by only one GoBack.
            returnTo = null;
        }
        
        protected void ContinueOrHide()
        {
            if (continueTo != null)
            {
                // postContinue runs after the move to the queued dialog completes.
                if (postContinue != null)
                    CommandUtil.Execute(gotoInternal(continueTo).WithBlockingInputContext().Then(postContinue));
                else
                    CommandUtil.Execute(gotoInternal(continueTo).WithBlockingInputContext());
            }
            else
            {
                Hide();
                returnTo = null;
            }
        }
        
        protected void ContinueOrGoto<T>() where T : DialogRenderer
        {
            if (continueTo != null)
            {
                if (postContinue != null)
                    CommandUtil.Execute(gotoInternal(continueTo).WithBlockingInputContext().Then(postContinue));
                
                else
                    CommandUtil.Execute(gotoInternal(continueTo).WithBlockingInputContext());
            }
            else
            {
                // With nothing queued, T is shown rather than this dialog simply hiding as in
                // ContinueOrHide.
                CommandUtil.Execute(gotoInternal(Finder.FindOrThrow<T>()).WithBlockingInputContext());
            }
        }
    }


    public abstract class DefaultDialogRenderer : DialogRenderer
    {
    }
}

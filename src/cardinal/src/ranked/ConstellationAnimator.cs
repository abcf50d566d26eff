/*
 * Drives one constellation's star display through its Animator's "Stars" and "Instant" parameters,
 * and passes serpent on/off signals on to listeners. JumpTo sets the count instantly. AnimateTo
 * returns a coroutine that keeps yielding until StarsDone reports the requested count, so
 * StarsDone must be called with that value for the coroutine to end.
 */
using solnerex.core.commands;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

namespace cardinal.src.ranked
{
    [RequireComponent(typeof(Animator))]
    public class ConstellationAnimator : MonoBehaviour
    {
        //---Private Variables & Components---
        private Animator animator;

        /// <summary>
        /// Both start at -1. JumpTo changes neither of them; only AnimateTo and StarsDone do.
        /// </summary>
        private int currentStars = -1;
        private int desiredStars = -1;

        #region Propets

        [System.Serializable] 
        public class OnSetSerpent : UnityEvent<bool>
        {
        }

        [SerializeField]
        [HideInInspector]
        private OnSetSerpent _onSetSerpent = new OnSetSerpent();

        public OnSetSerpent onSetSerpent
        {
            get { return _onSetSerpent; }
        }

        #endregion


        //---Unity Methods---
        private void Awake()
        {
            animator = GetComponent<Animator>();
        }
        
        //---Public Utilities---
        public void JumpTo(int stars)
        {
            animator.SetBool("Instant", true);
            animator.SetInteger("Stars", stars);
        }
        
        public Coroutine AnimateTo(int stars)
        {
            desiredStars = stars;
            animator.SetBool("Instant", false);
            animator.SetInteger("Stars", stars);
            return StartCoroutine(wait());
        }

        public void StarsDone(int stars)
        {
            currentStars = stars;
        }

        private IEnumerator wait()
        {
            while (currentStars != desiredStars)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Sends true through onSetSerpent. RankedScene attaches every constellation's event to
        /// RankedPanAnimator.SetSerpent.
        /// </summary>
        public void SetSerpentOn()
        {
            onSetSerpent.Invoke(true);
        }

        public void SetSerpentOff()
        {
            onSetSerpent.Invoke(false);
        }
    }

    
}

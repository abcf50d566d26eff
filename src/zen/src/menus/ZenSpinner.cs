using UnityEngine;

namespace zen.src.menus
{
    /// <summary>
    /// The spinner shown while a command runs: each animator's "Visible" flag shows its kind.
    /// </summary>
    public class ZenSpinner : MonoBehaviour
    {
        public enum Type
        {
            Blocking,
            NonBlocking
        }

        public Animator Animator;

        public Animator NonBlockingAnimator;
    }
}

using System.Linq;
using UnityEngine;

namespace solnerex.core.animation
{
    public static class AnimatorExtensions
    {
        /// <summary>
        /// The animator's parameter with the given name hash, or null when it has none.
        /// </summary>
        public static AnimatorControllerParameter GetProperty(this Animator animator, int hash)
        {
            return animator.parameters.FirstOrDefault(p => p.nameHash == hash);
        }
    }
}

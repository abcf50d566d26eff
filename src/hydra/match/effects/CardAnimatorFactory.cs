using UnityEngine;
using solnerex.core.animation.paths;

namespace hydra.match.effects
{
    /// <summary>
    /// Makes a PathAnimator on a new scene object of the given name, from start to end along clip.
    /// The caller destroys its object when done.
    /// </summary>
    public static class CardAnimatorFactory
    {
        public static PathAnimator Get(string name, GlobalTransform start, GlobalTransform end, AnimationClip clip)
        {
            PathAnimator animator = new GameObject(name).AddComponent<PathAnimator>();
            animator.StartTransform = start;
            animator.EndTransform = end;
            animator.Clip = clip;
            return animator;
        }
    }
}

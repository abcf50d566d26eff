/*
 * Bundles a card, its starting transform and the creation time with a path animator built from the
 * given clip. The animator runs from that transform to the identity transform and is parented
 * under the given transform, or under none when it is null.
 */
using solnerex.core.animation.paths;
using solnerex.core.match;
using hydra.match.effects;
using UnityEngine;

namespace cardinal.src.match
{
    public struct AnimatingBackWithPathAnimatorData
    {
        public EntityComponent Card;
        public float StartTime;
        public PathAnimator Animator;
        public GlobalTransform InitialTransform;

        public AnimatingBackWithPathAnimatorData(EntityComponent card, GlobalTransform initialTransform, AnimationClip clip, Transform parent = null)
        {
            Card = card;
            InitialTransform = initialTransform;
            StartTime = Time.time;

            Animator = CardAnimatorFactory.Get("animatingBack", InitialTransform, GlobalTransform.IdentityTransform, clip);
            Animator.transform.parent = parent;
        }
    }
}

using UnityEngine;

namespace solnerex.core.animation.paths
{
    /// <summary>
    /// A path from a start to an end place, timed by a clip: sampled at a time, it gives the place
    /// that far along the path (clamped to the clip's length, as a clip holds its last frame).
    /// </summary>
    public class PathAnimator : MonoBehaviour
    {
        public GlobalTransform StartTransform;
        public GlobalTransform EndTransform;
        public AnimationClip Clip;

        public float GetDuration()
        {
            return Clip.length;
        }

        public GlobalTransform GetTransformAtTime(float time)
        {
            float t = Clip.length > 0 ? Mathf.Clamp01(time / Clip.length) : 1f;
            return GlobalTransform.Lerp(StartTransform, EndTransform, t);
        }
    }
}

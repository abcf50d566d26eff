// Stand-in for the game engine's AnimationClip: a named clip of a given length; holds no curves.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }
}

// Stand-in for the game engine's AnimationState: the playback settings of one clip of an Animation.
namespace UnityEngine
{
    public class AnimationState
    {
        public string name { get; internal set; }
        public float speed { get; set; } = 1f;
        public float normalizedTime { get; set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
    }
}

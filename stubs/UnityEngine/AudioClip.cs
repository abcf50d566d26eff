// Stand-in for the game engine's AudioClip: sound data. Clips are blank placeholders of no length.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }
}

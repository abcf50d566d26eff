// Stand-in for the game engine's AsyncOperation: work the engine does over frames; the stand-in
// finishes it when asked for, or at once.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;

        public float progress { get { return isDone ? 1f : 0f; } }

        public bool allowSceneActivation { get; set; } = true;
    }
}

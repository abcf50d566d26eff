// Stand-in for the game engine's WaitForEndOfFrame: resumes a coroutine once the frame has been
// drawn; the stand-in draws nothing, so it resumes on the next frame.
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}

// Stand-in for the game engine's WaitForSecondsRealtime: resumes a coroutine after unscaled time.
namespace UnityEngine
{
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }
}

// Stand-in for the game engine's YieldInstruction: the base of what a coroutine may yield.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}

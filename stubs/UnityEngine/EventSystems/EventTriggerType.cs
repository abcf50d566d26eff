// Stand-in for the game engine's EventTriggerType: the pointer event an EventTrigger entry answers.
namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerClick
    }
}

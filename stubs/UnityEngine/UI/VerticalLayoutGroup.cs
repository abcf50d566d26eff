// Stand-in for the game engine's VerticalLayoutGroup: children one above the other.
namespace UnityEngine.UI
{
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}

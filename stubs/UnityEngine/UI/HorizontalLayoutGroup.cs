// Stand-in for the game engine's HorizontalLayoutGroup: children side by side.
namespace UnityEngine.UI
{
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}

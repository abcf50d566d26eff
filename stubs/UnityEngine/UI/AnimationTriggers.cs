// Stand-in for the game engine's AnimationTriggers: the animator triggers a Selectable sets per state.
namespace UnityEngine.UI
{
    public class AnimationTriggers
    {
        public string normalTrigger { get; set; } = "Normal";

        public string highlightedTrigger { get; set; } = "Highlighted";

        public string pressedTrigger { get; set; } = "Pressed";

        public string disabledTrigger { get; set; } = "Disabled";
    }
}

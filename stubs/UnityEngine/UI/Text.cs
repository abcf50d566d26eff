// Stand-in for the game engine's UI Text: a component that shows a string.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; }

        public int fontSize { get; set; } = 14;
    }
}

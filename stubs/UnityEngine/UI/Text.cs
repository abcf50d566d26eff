// Stand-in for the game engine's UI Text: a component that shows a string.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; }

        public int fontSize { get; set; } = 14;

        // Nothing is drawn: the size the text would take, at half the font size a character and
        // the font size a line.
        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (var line in (text ?? "").Split('\n')) longest = System.Math.Max(longest, line.Length);
                return longest * fontSize * 0.5f;
            }
        }

        public float preferredHeight { get { return string.IsNullOrEmpty(text) ? 0f : (text.Split('\n').Length) * fontSize; } }

        /// <summary>Kept for the text's look; nothing is drawn.</summary>
        public FontStyle fontStyle { get; set; }

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            return new TextGenerationSettings { fontSize = fontSize, scaleFactor = 1f, generationExtents = extents };
        }
    }
}

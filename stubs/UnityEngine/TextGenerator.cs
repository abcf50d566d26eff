// Stand-in for the game engine's TextGenerator: lays a string out by the UI Text stand-in's
// measure (a character half the font size wide, a line the font size high).
namespace UnityEngine
{
    public class TextGenerator
    {
        public int fontSizeUsedForBestFit { get; private set; }

        /// <summary>
        /// With best fit, the largest size up to the settings' font size at which the text fits
        /// the extents; else the settings' font size.
        /// </summary>
        public bool Populate(string str, TextGenerationSettings settings)
        {
            int size = settings.fontSize;
            if (settings.resizeTextForBestFit)
            {
                string[] lines = (str ?? "").Split('\n');
                int longest = 0;
                foreach (var line in lines) longest = System.Math.Max(longest, line.Length);
                float scale = settings.scaleFactor > 0 ? settings.scaleFactor : 1f;
                float fit = settings.generationExtents.y / lines.Length;
                if (longest > 0) fit = Mathf.Min(fit, settings.generationExtents.x / (longest * 0.5f));
                size = Mathf.Max(0, Mathf.Min(size, Mathf.FloorToInt(fit / scale)));
            }
            fontSizeUsedForBestFit = size;
            return true;
        }
    }
}

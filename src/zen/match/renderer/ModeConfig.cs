using solnerex.core.data.composition;

namespace zen.match.renderer
{
    /// <summary>
    /// How a match entity is shown where it is laid out: a lantern card, or the lanterns of a
    /// pond tile with or without a platform.
    /// </summary>
    public class ModeConfig : DataComponent
    {
        public enum DisplayMode
        {
            Lantern,
            PondLanterns,
            PondPlatformLanterns
        }

        public DisplayMode Mode = DisplayMode.Lantern;
    }
}

using solnerex.core.data.composition;

namespace cardinal.renderer.configData
{
    /// <summary>
    /// Per-entity render mode: how the card is shown where it is, and whether it is shown for
    /// the mulligan or a reveal dialog.
    /// </summary>
    public class ModeData : DataComponent
    {
        public enum DisplayMode
        {
            Detailed,
            DetailedNoCollider,
            Hand,
            InPlay,
            Support,
            Avatar1,
            Avatar2,
            Ring,
            Tile
        }

        public DisplayMode Mode = DisplayMode.Detailed;

        public bool IsMulligan = false;

        public bool IsReveal = false;
    }
}

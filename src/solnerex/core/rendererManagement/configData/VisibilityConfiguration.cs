using solnerex.core.data.composition;

namespace solnerex.core.rendererManagement.configData
{
    /// <summary>
    /// Whether a card is drawn this pass and where. A fresh configuration shows nothing until a
    /// requester sets Show.
    /// </summary>
    public class VisibilityConfiguration : DataComponent
    {
        public bool Show;

        /// <summary>
        /// A field, so callers can change its parts in place.
        /// </summary>
        public GlobalTransform Transform;
    }
}

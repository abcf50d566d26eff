using solnerex.core.data.composition;

namespace solnerex.core.match
{
    /// <summary>
    /// Lets a sequence poke an entity's subscribers: each call raises the version, so renderers
    /// of the entity redraw (and effect renderers replay) on their next update.
    /// </summary>
    public class TriggeredComponent : VersionedDataComponent
    {
        /// <summary>
        /// An effect happened on the entity.
        /// </summary>
        public void Trigger()
        {
            markDirty();
        }

        /// <summary>
        /// The entity's state changed without an effect of its own (e.g. children moved off it).
        /// </summary>
        public void TriggerUpdate()
        {
            markDirty();
        }
    }
}

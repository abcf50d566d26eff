/*
 * Data component with a version counter that starts at 1 and goes up by one each time a subclass
 * calls markDirty.
 */
namespace solnerex.core.data.composition
{
    public abstract class VersionedDataComponent : DataComponent, IVersionedModel
    {
        private ulong version = 1;
        
        protected VersionedDataComponent()
        {
        }

        protected void markDirty()
        {
            ++version;
        }

        public virtual ulong Version
        {
            get { return version; }
        }
    }

}

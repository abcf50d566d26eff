/*
 * Wraps an attribute holding crafting permit records. It finds the permit type for an archetype id
 * by a linear scan and returns the first match. It returns null when nothing matches or the
 * attribute's value is null. Its version is the attribute's version, so watchers see any change to
 * the permit array.
 */
namespace cardinal.src.commerce.permits
{
    using solnerex.core.archetypes;
    using solnerex.core.attributes;
    using solnerex.core.data.composition;

    public class CraftingPermitData : DataComponent, IVersionedModel
    {
        readonly IAttribute<CraftingPermitInfo[]> permits;

        public CraftingPermitData(IAttribute<CraftingPermitInfo[]> permits)
        {
            this.permits = permits;
        }

        public PermitType? GetPermitType(ArchetypeID id)
        {
            PermitType? result = null;
            if (this.permits.Value != null)
            {
                foreach (CraftingPermitInfo info in this.permits.Value)
                {
                    if (info.ArchetypeID == id)
                    {
                        result = info.PermitType;
                        break;
                    }
                }
            }
            return result;
        }

        #region VersionedModel Impl

        public ulong Version
        {
            get { return permits.Version; }
        }

        #endregion

    }
}

/*
 * Holds one crafting permit entry read from JSON, pairing an archetype ID with its permit type.
 */
namespace cardinal.src.commerce.permits
{
    using core.data.JSON;
    using JsonFx.Json;
    using solnerex.core.archetypes;

    public class CraftingPermitInfo
    {
        [JsonName("archetypeID")]
        public ArchetypeID ArchetypeID;

        [JsonName("permitType")]
        public PermitType PermitType;

        /// <summary>
        /// Joins the permit type and archetype ID with one space between them.
        /// </summary>
        public override string ToString()
        {
            // Used for debug output.
            return PermitType.ToString() + " " + ArchetypeID;
        }
    }
}

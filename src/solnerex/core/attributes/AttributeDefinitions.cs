/*
 * Global holder for the attribute definitions. Definitions stays null until Initialize sets it.
 */
namespace solnerex.core.attributes
{
    public static class AttributeDefinitions
    {
        public static IAttributeDefinitions Definitions { get; private set; }

        public static void Initialize(IAttributeDefinitions definitions)
        {
            Definitions = definitions;
        }
    }
}

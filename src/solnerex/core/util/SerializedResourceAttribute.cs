using UnityEngine;
namespace solnerex.core.util
{
    /// <summary>
    /// Marks a serialized string field that holds the Resources path of an asset of the given
    /// type.
    /// </summary>
    public class SerializedResourceAttribute : PropertyAttribute
    {
        public readonly System.Type ResourceType;

        public SerializedResourceAttribute(System.Type resourceType)
        {
            ResourceType = resourceType;
        }
    }
}

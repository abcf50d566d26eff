using solnerex.core.prefabs;
using UnityEngine;

namespace cardinal.src.prefabs
{
    /// <summary>
    /// Component on a prefab that declares the tag it is looked up by.
    /// </summary>
    public class TaggedPrefab : MonoBehaviour, IPrefabMetadata<StringStruct>
    {
        [SerializeField]
        private string prefabTag = string.Empty;

        public StringStruct GetMetadata()
        {
            return new StringStruct(prefabTag);
        }
    }
}

using solnerex.core.prefabs;
using UnityEngine;

namespace cardinal.src.prefabs
{
    /// <summary>
    /// Component on a prefab that declares the name it is looked up by.
    /// </summary>
    public class NamedPrefab : MonoBehaviour, IPrefabMetadata<StringStruct>
    {
        [SerializeField]
        private string prefabName = string.Empty;

        public StringStruct GetMetadata()
        {
            return new StringStruct(prefabName);
        }
    }
}

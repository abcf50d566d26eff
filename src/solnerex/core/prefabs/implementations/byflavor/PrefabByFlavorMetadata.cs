/*
 * Placed on a flavored prefab to carry its PrefabFlavorsMetaData, which
 * PrefabByFlavorLookup.SetEntries reads through GetMetadata. Through IGameObject it also exposes
 * the prefab's GameObject and Transform.
 */
namespace solnerex.core.prefabs.implementations.byflavor
{
	using core.prefabs;
	using UnityEngine;

    public class PrefabByFlavorMetadata : MonoBehaviour, IPrefabMetadata<PrefabFlavorsMetaData>, IGameObject
    {
        [SerializeField]
        PrefabFlavorsMetaData metadata = default(PrefabFlavorsMetaData);
        
        public PrefabFlavorsMetaData GetMetadata()
        {
            return metadata;
        }

        GameObject IGameObject.gameObject
        {
            get { return gameObject; }
        }

        Transform IGameObject.transform
        {
            get { return transform; }
        }
    }
}

/*
 * Places one divider object under this transform. The adventure prefab is used for Conquest,
 * Quest, AdventureView and Chaos modes, and the default prefab for every other mode. The divider
 * is rebuilt only when the chosen prefab differs from the last one, so repeated updates in the
 * same mode keep the existing instance.
 */
using hydra.deckeditor.data;
using UnityEngine;

namespace cardinal.src.cardsScreen
{
    public class DeckEditorDivider : VersionedSubscriber<DeckEditorMode>
    {
        [SerializeField] private GameObject defaultPrefab;
        [SerializeField] private GameObject adventurePrefab;

        private GameObject previousPrefab;
        private GameObject divider;

        protected override void dirtyUpdate()
        {
            GameObject prefab = null;
            switch (model.CurrentMode)
            {
                case DeckEditorModes.Conquest:
                case DeckEditorModes.Quest:
                case DeckEditorModes.AdventureView:
                case DeckEditorModes.Chaos:
                    prefab = adventurePrefab;
                    break;
                default:
                    prefab = defaultPrefab;
                    break;
            }


            if (previousPrefab != prefab)
            {
                previousPrefab = prefab;

                if (divider != null)
                {
                    // The old divider is destroyed before the replacement is made, and an
                    // unassigned prefab leaves no divider at all.
                    Destroy(divider);
                    divider = null;
                }

                if (prefab != null)
                {
                    divider = GameObjectUtil.Instantiate<GameObject>(prefab, transform);
                }
            }
        }
    }
}

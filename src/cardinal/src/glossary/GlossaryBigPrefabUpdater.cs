/*
 * On each dirty update, destroys the previous big prefab instance and instantiates the selected
 * tab's prefab from the Resources Glossary folder under this transform; an empty name leaves none.
 */
using solnerex.core.events;
using UnityEngine;

namespace cardinal.src.glossary {
	class GlossaryBigPrefabUpdater : VersionedSubscriber<SelectedGlossaryTabComponent>
	{
		private GameObject targetPrefab;

		protected override void dirtyUpdate() {
			if (targetPrefab != null)
			{
				Destroy(targetPrefab);
			}

			var bigPrefabName = Model.SelectedTab.bigPrefab;
			if (!string.IsNullOrEmpty(bigPrefabName)) {
				targetPrefab = GameObjectUtil.Instantiate(Resources.Load<GameObject>("Glossary/" + bigPrefabName), transform);
			}
		}
	}
}

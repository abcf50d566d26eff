/*
 * Swaps the glossary header on each dirty update by destroying the last instance. It then either
 * instantiates the selected tab's header prefab from the Resources Glossary folder while hiding
 * the default description, or shows the default description.
 */
using solnerex.core.events;
using UnityEngine;

namespace cardinal.src.glossary {
	class GlossaryHeaderPrefabRenderer : VersionedSubscriber<SelectedGlossaryTabComponent> {
		private GameObject instantiatedPrefab;
		private GameObject defaultTabDescription;

		private void Awake()
		{
			// The default description must be a child with a GlossaryDescriptionRenderer, found
			// once here.
			defaultTabDescription = GetComponentInChildren<GlossaryDescriptionRenderer>().gameObject;
		}

		protected override void dirtyUpdate() {
			if (instantiatedPrefab != null)
			{
				Destroy(instantiatedPrefab);
			}

			// A non-null headerPrefab name replaces the default description; otherwise the
			// description is shown again.
			if(model.SelectedTab.headerPrefab != null) {
				defaultTabDescription.SetActive(false);
				instantiatedPrefab = GameObjectUtil.Instantiate(Resources.Load<GameObject>("Glossary/" + model.SelectedTab.headerPrefab), transform);
			}
			else {
				defaultTabDescription.SetActive(true);
			}
		}
	}
}

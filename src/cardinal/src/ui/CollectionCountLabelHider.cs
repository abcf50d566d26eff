using solnerex.core.archetypes;
using UnityEngine;

namespace cardinal.src.ui {
	/// <summary>
	/// Shows the collection count label beside a choice card only while that choice holds a card.
	/// </summary>
	public class CollectionCountLabelHider : MonoBehaviour {

		[SerializeField]
		GameObject label;

		public void SetArchetype(ArchetypeComponent archetype) {
			label.SetActive(archetype != null);
		}
	}
}

/*
 * A renderer that takes its shared material from the nearest parent HierarchyMaterialParent.
 * Assigning Material enables the renderer only for a non-null value.
 */
namespace cardinal.src.rewards.rendering {
	using UnityEngine;

	[RequireComponent(typeof(Renderer))]
	public class HierarchyMaterialRenderer : MonoBehaviour {
		public Material Material {
			get {
				return GetComponent<Renderer>().sharedMaterial;
			}
			set {
				GetComponent<Renderer>().sharedMaterial = value;
				GetComponent<Renderer>().enabled = (value != null);
			}
		}

		/// <summary>
		/// Hidden from Awake on, so nothing draws until Start or a parent assigns a material.
		/// </summary>
		void Awake() {
			GetComponent<Renderer>().enabled = false;
		}

		void Start() {
			var hierarchyMaterialParent = GetComponentInParent<HierarchyMaterialParent>();
			if (hierarchyMaterialParent != null) {
				Material = hierarchyMaterialParent.GetMaterial();
			} else {
				Debug.LogError("Could not find parent material!");
			}
		}
	}
}

/*
 * A base for components that supply a material to child HierarchyMaterialRenderer objects; the
 * material stays null until a subclass sets it.
 */
namespace cardinal.src.rewards.rendering {
	using UnityEngine;

	public abstract class HierarchyMaterialParent : MonoBehaviour {
		protected Material material;

		public virtual Material GetMaterial() {
			return material;
		}
	}
}

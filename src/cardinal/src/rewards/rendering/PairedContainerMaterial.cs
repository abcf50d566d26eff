/*
 * Picks a material for a reward container from an inspector list of pairings. It assigns that
 * material to every child HierarchyMaterialRenderer, inactive ones included.
 */
namespace cardinal.src.rewards.rendering {
	using cardinal.src.rewards.data;

	using System;
	using UnityEngine;

	public class PairedContainerMaterial : HierarchyMaterialParent {

		[Serializable]
		struct Pairing {
			public RewardContainers Container;
			public Material Material;

			public Pairing(RewardContainers container, Material material) {
				Container = container;
				Material = material;
			}
		}

		[SerializeField] Pairing[] containerPairings;

		public void Configure(RewardContainers container) {
			// The first matching pairing wins; a container with no pairing leaves the material and
			// the renderers unchanged.
			for (int i = 0; i < containerPairings.Length; i++) {
				if (containerPairings[i].Container == container) {
					material = containerPairings[i].Material;

					var renderers = GetComponentsInChildren<HierarchyMaterialRenderer>(true);
					foreach (HierarchyMaterialRenderer renderer in renderers) {
						renderer.Material = material;
					}
					break;
				}
			}
		}
	}
}

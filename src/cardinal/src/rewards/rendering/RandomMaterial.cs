/*
 * Picks a material from an inspector list by index and assigns it both to the inherited material
 * field and to every HierarchyMaterialRenderer below, inactive ones included. Renderers shown
 * later therefore already have it. Indices outside 0 to Count-1 throw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.rewards.rendering
{
    public class RandomMaterial : HierarchyMaterialParent
    {
        [SerializeField]
        private List<Material> materials = new List<Material>();

        public int Count
        {
            get { return materials.Count; }
        }

        public void SetMaterialIndex(int index)
        {
            if (index < 0 || index >= Count)
            {
                throw new IndexOutOfRangeException();
            }
            material = materials[index];
            HierarchyMaterialRenderer[] renderers = GetComponentsInChildren<HierarchyMaterialRenderer>(true);
            foreach (HierarchyMaterialRenderer renderer in renderers)
            {
                renderer.Material = material;
            }
        }
    }
}

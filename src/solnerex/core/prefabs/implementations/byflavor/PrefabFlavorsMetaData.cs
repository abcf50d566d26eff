/*
 * Holds the flavor tags stored on a prefab, and the flavor set a request carries.
 * PrefabFlavorContext acts as the matcher: a prefab matches when each of its flavors is in the
 * context, so a prefab with no flavors matches any context. A default-constructed context has a
 * null set, so each of its members creates an empty set before use.
 */
namespace solnerex.core.prefabs.implementations.byflavor
{
	using core.prefabs;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;

    [Serializable]
    public struct PrefabFlavorsMetaData
    {
		[SerializeField]
		List<string> flavors;

        public bool IsMatch(IEnumerable<string> otherFlavors)
        {
			if (flavors == null)
			{
				flavors = new List<string>();
			}
            // Except leaves the prefab flavors that are missing from the context. For example,
            // {"dark","large"} against {"dark","large","red"} leaves none and matches, while
            // against {"dark"} "large" remains and it fails.
            return !flavors.Except(otherFlavors).Any();
		}

		public int FlavorCount
		{
			get
			{
				return flavors.Count;
			}
		}

		public override string ToString()
		{
			return flavors.Aggregate((x, y) => string.Format("{0}, {1}", x, y));
		}
	}

	public struct PrefabFlavorContext : IMetadataMatcher<PrefabFlavorsMetaData>
	{
		HashSet<string> flavors;
		
		public PrefabFlavorContext(IEnumerable<string> flavors)
		{
			this.flavors = new HashSet<string>(flavors);
		}
		
		public ICollection<string> Flavors
		{
			get { return flavors = flavors ?? new HashSet<string>(); }
		}
		
		public PrefabFlavorContext WithFlavors(params string[] newFlavors)
		{
			flavors = flavors ?? new HashSet<string>();
			// Returns a new context with the extra flavors added; this context's set is not
			// changed.
			return new PrefabFlavorContext(flavors.Concat(newFlavors));
		}
		
		public bool Match(PrefabFlavorsMetaData metadata)
		{
			flavors = flavors ?? new HashSet<string>();
			return metadata.IsMatch(flavors);
		}

		public override string ToString()
		{
			flavors = flavors ?? new HashSet<string>();
			return string.Join(", ", flavors.ToArray());
		}
	}
}

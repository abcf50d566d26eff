using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace cardinal.src.prefabs
{ 
	/// <summary> Defines the flavors a kabbage must and must not have. </summary>
	[Serializable]
	public struct KabbageFlavorMask
	{
		/// <summary> The must have flavors. </summary>
		[SerializeField] private List<KabbageFlavors> must;

		/// <summary> The must not have flavors. </summary>
		[SerializeField] private List<KabbageFlavors> not;

		/// <summary> Queries if the given flavors are a match. </summary>
		/// <param name="flavors"> The flavors. </param>
		/// <returns> true if match, false if not. </returns>
		public bool IsMatch(IEnumerable<KabbageFlavors> flavors)
		{
			// Excluded flavors are checked first: any overlap rejects, even if every required
			// flavor is present.
			if (not.Count > 0 && flavors.Intersect(not).Any())
			{
				return false;
			}
			else if (must.Count > 0 && must.Except(flavors).Any())
			{
				return false;
			}
			return true;
		}
	}
}

using UnityEngine;

namespace solnerex.core.render
{
	public static class SafeMaterialUtil
	{
		/// <summary>
		/// The owner's own material copy, adding the SafeMaterial component when it has none.
		/// </summary>
		public static Material SafeMaterial(this Component owner)
		{
			return owner.GetComponentForced<SafeMaterial>().Material;
		}
	}
}

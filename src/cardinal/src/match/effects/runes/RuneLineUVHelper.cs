/*
 * On Start, binds the rune controller's lit texture to the "_GlyphSet" property of this object's
 * material. It then destroys this component, so the binding happens once.
 */
using UnityEngine;

using solnerex.core.render;

namespace cardinal.src.match.effects.runes
{
	public class RuneLineUVHelper : MonoBehaviour
	{
		public int startingRow;
		public int startingColumn;
		public int rowCount;
		public int columnCount;

		public float xStart;
		public float yStart;
		public float rowWidth = -0.057f;
		public float rowHeight = -0.057f;

		private void Start()
		{
			Material material = gameObject.GetComponentForced<SafeMaterial>().Material;
			material.SetTexture("_GlyphSet", RuneController.Find().RuneLitTexture);
			Destroy(this);
		}
	}
}

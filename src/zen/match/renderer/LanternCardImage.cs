/*
 * Shows a lantern card's texture on a material, picked by lantern colour, and hides the material
 * until the first update. The loader takes the serialized path format once, in Awake.
 */
using UnityEngine;
using solnerex.core.render;
using zen.data;
using cardinal.src.assets;

namespace zen.match.renderer
{
	public class LanternCardImage: VersionedSubscriber<LanternData>
	{
		[SerializeField]
		SafeMaterial safeMaterial = null;

		[SerializeField]
		Texture2D defaultImage = null;

		[SerializeField]
		string assetPathFormat = "Tile/{0}";
		
		[SerializeField]
		string textureName = "_ImageTex";
		
		ResourceLoader<Texture2D> loader;

		void Awake()
		{
			loader = new ResourceLoader<Texture2D>(assetPathFormat);
			materialActive = false;
		}

		protected override void dirtyUpdate()
		{
			// The colour name with any "_Premium" removed is the asset name; an unset colour reads
			// as Black and so loads that texture.
			loader.AssetName = model.Color.ToString().Replace("_Premium", string.Empty);
			// When the loader has no asset, defaultImage is shown instead.
			safeMaterial.Material.SetTexture(textureName, loader.Asset ?? defaultImage);
			materialActive = true;
		}

		bool materialActive
		{
			set
			{
				// SetActive is called only when the active state actually differs.
				if (safeMaterial.gameObject.activeSelf != value)
				{
					safeMaterial.gameObject.SetActive(value);
				}
			}
		}	
	}
}

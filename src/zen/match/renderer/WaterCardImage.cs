/*
 * Shows a water tile texture for a card image. Each dirty update loads the named texture, falls
 * back to a default when none loads, and reveals the material object, which Awake hides.
 */
using cardinal.src.assets;
using solnerex.core.match;
using solnerex.core.render;
using solnerex.core.util;
using UnityEngine;

namespace zen.match.renderer
{
	public class WaterCardImage :  VersionedSubscriber<cardinal.cards.data.CardImageData>
	{
		[SerializeField]
		private SafeMaterial safeMaterial = null;
		
		[SerializeField]
		private Texture2D defaultImage = null;
		
		[SerializeField]
		string assetPathFormat = "Card/WaterTiles/{0}";
		
		[SerializeField]
		string textureName = "_MainTex";
		
		private ResourceLoader<Texture2D> loader;
		
		public WaterCardImage()
		{}
		
		private void Awake()
		{
			loader = new ResourceLoader<Texture2D>(assetPathFormat);
			materialActive = false;
		}
		
		protected override void dirtyUpdate()
		{	
			var assetName = this.model.Value;
			
			if (assetName != null)
			{
				// Removes every _Premium occurrence, so 'Koi_Premium' loads the same texture as
				// 'Koi'.
				assetName = assetName.Replace("_Premium",string.Empty);
			}

			loader.AssetName = assetName;
			safeMaterial.Material.SetTexture(textureName, loader.Asset ?? defaultImage);	
			materialActive = true;
		}
		
		private bool materialActive
		{
			set
			{
				// SetActive is called only when the state actually differs.
				if (safeMaterial.gameObject.activeSelf != value)
				{
					safeMaterial.gameObject.SetActive(value);
				}
			}
		}
	}
}

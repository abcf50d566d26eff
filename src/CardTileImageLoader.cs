/*
 * Whenever the model changes, sets a tile material's image texture from the model's asset name,
 * falling back to the default texture when nothing loads. The material's object is hidden from
 * Awake until the first update.
 */
using cardinal.cards.data;
using cardinal.src.assets;
using solnerex.core.render;
using UnityEngine;

public class CardTileImageLoader : VersionedSubscriber<CardImageData>
{
	[SerializeField] private SafeMaterial safeMaterial = null;
	[SerializeField] private Texture2D defaultImage = null;

	[SerializeField] private string assetPathFormat = "Tile/{0}";
	[SerializeField] private string textureName = "_ImageTex";

	private ResourceLoader<Texture2D> loader;

	private void Awake()
	{
		loader = new ResourceLoader<Texture2D>(assetPathFormat);
		materialActive = false;
	}

	protected override void dirtyUpdate()
	{
		string tileAssetName = model.Value;

		if (tileAssetName != null)
		{
			// Strips "_Premium" so a premium name resolves to the same asset path as its base
			// name.
			tileAssetName = tileAssetName.Replace("_Premium", string.Empty);
		}

		loader.AssetName = tileAssetName;
		

		safeMaterial.Material.SetTexture(textureName, loader.Asset ?? defaultImage);
		materialActive = true;
	}

	private bool materialActive
	{
		set
		{
			if (safeMaterial.gameObject.activeSelf != value)
			{
				safeMaterial.gameObject.SetActive(value);
			}
		}
	}
}

/*
 * Puts the Material named by the subscribed CardImageData value on this object's Renderer. The
 * material is loaded by a ResourceLoader built from the serialized path format. dirtyUpdate passes
 * the model value to the loader, and updateMaterial runs from Awake and on every update. It
 * reapplies the material only on its first call or when the loaded asset has changed.
 */
using cardinal.cards.data;
using UnityEngine;

namespace cardinal.src.assets
{
	[RequireComponent( typeof(UnityEngine.Renderer) )]
	public class CardImageMaterial : VersionedSubscriber<CardImageData>
	{
		[SerializeField]
		private string assetPathFormat = string.Empty;

		private ResourceLoader<Material> loader;
		private Renderer cachedRenderer;
		private Material defaultMaterial;

		private bool handleDesaturation = false;

		void Awake()
		{
			loader = new ResourceLoader<Material>(assetPathFormat);
			cachedRenderer = GameObjectUtil.GetComponentOrThrow<Renderer>(gameObject);
			defaultMaterial = cachedRenderer.sharedMaterial;
			updateMaterial();
		}

		protected override void start()
		{
			base.start();
		}

		protected override void update()
		{
			base.update();
			updateMaterial();
		}

		protected override void dirtyUpdate()
		{
			loader.AssetName = model.Value;
			updateMaterial();
		}

		bool first = true;

		Material asset = null;
		bool desaturated = false;
		Material material = null;
		Material materialInstance = null;
		void updateMaterial()
		{
			bool changed = false;
			if( this.asset != loader.Asset )
			{
				this.asset = loader.Asset;
				changed = true;
			}

			if( first || changed )
			{
				first = false;

				// When nothing loads, the renderer keeps defaultMaterial, the shared material
				// captured in Awake.
				Material curMaterial = loader.Asset ?? defaultMaterial;
				if( this.material != curMaterial )
				{
					this.material = curMaterial;
					cleanupMaterialInstance();
				}

				if( desaturated && this.material != null && materialInstance == null )
				{
					// Copies the material before setting _Desaturation so the shared asset is not
					// changed. This component owns the copy, and cleanupMaterialInstance destroys
					// it.
					materialInstance = new Material( this.material );
					materialInstance.SetFloat( "_Desaturation", 1f );
					cachedRenderer.material = materialInstance;
				}
				else
				{
					cleanupMaterialInstance();
					cachedRenderer.sharedMaterial = this.material;
				}
			}
		}

		protected override void onDestroy()
		{
			cleanupMaterialInstance();
			base.onDestroy();
		}

		/// <summary>
		/// Destroys the per-object copy, if there is one. It is called when the base material
		/// changes, before sharing it again, and on destroy.
		/// </summary>
		void cleanupMaterialInstance()
		{
			if( materialInstance != null )
			{
				Destroy( materialInstance );
				materialInstance = null;
			}
		}
	}
}

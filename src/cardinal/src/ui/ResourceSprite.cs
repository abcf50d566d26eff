/*
 * Shows a texture from a ResourceLoader, built from assetPathFormat and AssetName, as the Image's
 * sprite, with defaultImage when there is no texture. updateSprite rebuilds the sprite only when
 * the loader's Version changes. It runs every Update and on enable; before the first Update,
 * setting AssetName refreshes at once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.assets;
using solnerex.core;

namespace cardinal.src.ui
{
	[RequireComponent(typeof(Image))]
	public class ResourceSprite : MonoBehaviour
	{
		Image image;
		
		ResourceLoader<Texture2D> loader;

		[SerializeField]
		Sprite defaultImage = null;
		
		[SerializeField]
		string assetPathFormat = string.Empty;
		
		void Awake() {
			loader = new ResourceLoader<Texture2D>(assetPathFormat);
			
			image = gameObject.GetComponentOrThrow<Image>();

			updateSprite();
		}

		public string AssetName {
			get {
				return loader.AssetName;
			}
			set {
				loader.AssetName = value;
				
				if(!started) {
					updateSprite();
				}
			}
		}
		
		bool started = false;
		
		void Update() {
			started = true;
			updateSprite();
		}

		void OnEnable() {
			updateSprite();
		}
		
		ulong cachedLoader = 0ul;
		
		void updateSprite() {
			if(cachedLoader != loader.Version) {
				cachedLoader = loader.Version;

				Sprite sprite;
				
				Texture2D tex = loader.Asset;
				
				if(tex == null) {
					sprite = defaultImage;
				}
				else {
					Rect rect = new Rect(0f, 0f, tex.width, tex.height);
					// The sprite covers the whole texture with a centered pivot.
					sprite = Sprite.Create(tex, rect, Vector2.one * 0.5f);
				}

				image.sprite = sprite;
			}
		}
	}
}

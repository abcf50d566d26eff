/*
 * Shows the assigned Texture on this object's Renderer through the material instance from
 * Renderer.material, which it destroys on teardown.
 */
using UnityEngine;
using solnerex.core;

[RequireComponent(typeof(Renderer))]
public class ImageRenderer : MonoBehaviour
{
	public Texture Image {
		get {
			return _Image;
		}
		set {
			if(_Image != value) {
				_Image = value;
				updateImage();
			}
		}
	}
	
	Texture _Image;

	Material cachedMaterial;
	
	void Awake() {
		cachedMaterial = GetComponent<Renderer>().material;
		updateImage();
	}
	
	void OnDestroy() {
		if(cachedMaterial.Exists()) {
			GameObjectUtil.Destroy(cachedMaterial);
			cachedMaterial = null;
		}
	}

	void updateImage() {
		if(cachedMaterial.Exists()) {
			// A null Image leaves the previously assigned texture on the material.
			if(Image != null) {
				cachedMaterial.mainTexture = Image;
			}
		}
	}
}

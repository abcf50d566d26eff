/*
 * Shows at most one icon GameObject, chosen by the integer key a subclass supplies in intValue,
 * and hides the rest. Inspector pairs are copied into iconMap in Awake. Subclasses set dirty to
 * have the icon chosen again on the next Update, and they supply the key list and names exposed
 * through IIconRendererInspectable.
 */
using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.ui {
	public abstract class IconRenderer : MonoBehaviour, IIconRendererInspectable {
		[SerializeField]
		private IconPair[] icons = null;

		protected readonly Dictionary<int, GameObject> iconMap = new Dictionary<int, GameObject>();

		protected bool dirty {get; set;}

		protected abstract int[] inspectorGetKeys();
		protected abstract string inspectorGetKeyName(int key);
		int[] IIconRendererInspectable.GetKeys() { return this.inspectorGetKeys(); }
		string IIconRendererInspectable.GetKeyName(int key) { return this.inspectorGetKeyName(key); }

		private void Awake() {
			if( this.icons != null ) {
				foreach( var iconPair in this.icons ) {
					// A duplicated key keeps the last pair listed.
					iconMap[ iconPair.Key ] = iconPair.Value;
				}
			}
			this.UpdateIcon();
		}

		private void Update() {
			if( this.dirty ) {
				this.dirty = false;
				this.UpdateIcon();
			}
		}

		private void UpdateIcon() {
			GameObject imageObject;
			// When intValue has no entry, imageObject stays null and every icon is hidden.
			this.iconMap.TryGetValue( this.intValue, out imageObject );

			foreach( var imageKVP in iconMap ) {
				if( imageKVP.Value != null ) {
					imageKVP.Value.SetActive( imageKVP.Value == imageObject );
				}
			}
		}

		[System.Serializable]
		public class IconPair {
			public int Key;
			public GameObject Value;
		}

		protected abstract int intValue {get;}
	}
}

/*
 * A viewport whose size is read from its RectTransform. Each update, the RectTransform is forced
 * to stretch across its parent with a centred pivot.
 */
using UnityEngine;

using solnerex.core.viewport;

namespace cardinal.src.ui {
	[RequireComponent(typeof(RectTransform))]
	public class RectTransformViewport : VersionedViewport {
		private RectTransform rt;

		protected override void awake (){
			base.awake();
		}

		public override Vector2 Size {
			get {
				this.assertRectAndCanvas();
				base.Size = this.rt.rect.size;
				return base.Size;
			}

			set {
				// Size cannot be set here, because it always follows the rect.
				throw new System.NotSupportedException();
			}
		}

		private void assertRectAndCanvas() {
			if(this.rt == null) {
				this.rt = this.gameObject.GetComponentOrThrow<RectTransform>();
			}
		}

		protected override void update () {
			base.update();
			this.assertRectAndCanvas();
			this.rt.pivot = new Vector2(0.5f, 0.5f);
			this.rt.anchorMin = Vector2.zero;
			this.rt.anchorMax = Vector2.one;
			// With anchors from 0 to 1 and a zero sizeDelta, the rect matches the parent's rect
			// exactly.
			this.rt.sizeDelta = Vector2.zero;
			base.Size = this.rt.rect.size;
		}
	}
}

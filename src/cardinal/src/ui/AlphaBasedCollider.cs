namespace cardinal.src.ui {
	using UnityEngine;
	using UnityEngine.UI;



	/// <summary>
	/// Enables the attached collider only while the element's combined alpha exceeds minimumAlpha,
	/// so a faded-out UI element stops receiving hits.
	/// </summary>
	[RequireComponent(typeof(Collider), typeof(CanvasRenderer))]
	public class AlphaBasedCollider
		: MonoBehaviour
	{
		[SerializeField][Range(0,1)]
		private float minimumAlpha;

		private CanvasRenderer render;
		private Collider collide;


		private void Awake() {
			GameObjectUtil.GetComponentOrThrow(this, out this.render);
			GameObjectUtil.GetComponentOrThrow(this, out this.collide);
		}


		/// <summary>
		/// The effective alpha is the CanvasRenderer alpha times the Graphic colour alpha times
		/// every CanvasGroup alpha up the hierarchy. For example, 1 × 0.8 × 0.5 gives 0.4, which
		/// disables the collider when minimumAlpha is 0.5. The walk stops early once the product
		/// reaches zero.
		/// </summary>
		private void Update() {
			var value = this.render.GetAlpha();
			if (value > 0) {
				var graphic = GetComponent<Graphic>();
				if (graphic != null)
					value *= graphic.color.a;

				for (var parent = transform; parent != null && value > 0; parent = parent.parent) {
					var group = parent.GetComponent<CanvasGroup>();
					if (group != null)
						value *= group.alpha;
				}
			}

			var enabled = value > this.minimumAlpha;
			if (this.collide.enabled != enabled)
				this.collide.enabled = enabled;
		}
	}

}

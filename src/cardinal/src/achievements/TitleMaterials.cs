/*
 * Keeps the Renderer hidden until a model arrives. It is then shown with the advanced or basic
 * material set, assigned through sharedMaterials so no per-renderer material copies are made.
 */
using UnityEngine;

namespace cardinal.src.achievements
{
	[RequireComponent(typeof(Renderer))]
	public class TitleMaterials : Subscriber<AchievementTitleData>
	{
		private Renderer myRenderer;
		[SerializeField] private Material[] basicMaterials = new Material[0];
		[SerializeField] private Material[] advancedMaterials = new Material[0];

		private void Awake()
		{
			GameObjectUtil.GetComponentOrThrow(this, out myRenderer);
			myRenderer.enabled = false;
		}
		
		protected override void modelChanged()
		{
			base.modelChanged();
			myRenderer.enabled = true;
			myRenderer.sharedMaterials = !model.IsAdvanced ? basicMaterials : advancedMaterials;
		}
	}
}

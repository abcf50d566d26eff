/*
 * Makes a product's Selectable non-interactable while the store tutorial shows the pack-store step
 * with a tutorial product other than this model's ArchetypeID.
 */
using cardinal.src.tutorials;
using solnerex.core;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.store.ui
{
	[RequireComponent(typeof(Selectable))]
	public class DisableProductIfStoreTutorial : Subscriber<HydraProductData>
	{
		private Selectable _selectable;
		private StoreTutorial _tutorial;

		private void Awake()
		{
			GameObjectUtil.GetComponentOrThrow(this, out _selectable);
		}

		protected override void start()
		{
			base.start();
			// Optional: without a StoreTutorial every product stays interactable.
			Finder.TryFind(out _tutorial);
		}

		protected override void modelChanged()
		{
			base.modelChanged();
			_selectable.interactable = _tutorial == null ||
				!_tutorial.ShowingPackStoreTutorial ||
				_tutorial.TutorialProduct == null ||
				model.ArchetypeID == _tutorial.TutorialProduct;
		}
	}
}

using solnerex.core.commerce;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.packsStore
{
	[RequireComponent(typeof(Button))]
	internal class MultiPackPurchaseCountModifier : VersionedSubscriber<MultiPackPurchaseCountComponent>
	{
		[SerializeField]
		private bool increment;
		private Button button;
		
		private void Awake()
		{
			button = GetComponent<Button>();
		}

		public void ChangeCount()
		{
			if (increment)
			{
			model.Increment();	
			}
			else
			{
				model.Decrement();
			}
		}

		protected override void dirtyUpdate()
		{
			updateButtonInteractibility();
		}

		private void updateButtonInteractibility()
		{
			if (increment)
			{
				button.interactable = model.CanIncrement();
			}
			else
			{
				button.interactable = model.CanDecrement();
			}
		}
	}
}

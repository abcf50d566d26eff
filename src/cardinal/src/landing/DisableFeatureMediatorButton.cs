/*
 * Wraps this object's Button. When a Model is present, the button is interactable only if the
 * local flag is set and the feature is not Bulwarked; without a Model, only the local flag counts.
 * Setting interactable applies the state at once.
 */
using solnerex.core.switchboard;
using solnerex.core.switchboard.messages;
using UnityEngine.UI;

namespace cardinal.src.landing
{
	internal class DisableFeatureMediatorButton : FeatureBehaviour
	{
		private Button button;
		private bool interactive = true;
		
		public bool interactable
		{
			get { return interactive; }
			set
			{
				interactive = value;
				dirtyUpdate();
			}
		}
		
		private void Awake()
		{
			button = GetComponent<Button>();
		}
		
		protected override void dirtyUpdate()
		{
			if (Model == null)
			{
				button.interactable = interactable;
				return;
			}
			
			button.interactable = (interactable && !Bulwarked);
		}
		
		public Button.ButtonClickedEvent onClick
		{
			get { return button.onClick; }
		}
	}
}

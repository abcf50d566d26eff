using UnityEngine;
using UnityEngine.UI;
using cardinal.src.dailyGoals.data;

namespace cardinal.src.dailyGoals
{		
	/// <summary>
	/// Sizes this item from the completed child instance's preferred size.
	/// </summary>
	internal class CompleteQuestAnimationController : VersionedSubscriber<QuestProgressData>
	{
		//the progress bar animates through this instantiator
		[SerializeField]
		private TriggeredInstantiator completeInstantiator;

		//the item root that must use the child instance to determine size
		private LayoutElement layoutElement;
		
		void Awake()
		{
			// Needs a LayoutElement on this object and on the instantiated child, or the copy
			// below fails.
			layoutElement = GetComponent<LayoutElement>();
			
			initializeInstantiator(completeInstantiator);
		}
		
		protected override void dirtyUpdate()
		{
		}

		private void initializeInstantiator(TriggeredInstantiator instantiator)
		{
			var completeInstance = instantiator.Instantiate();
			var completeLayout = completeInstance.GetComponent<LayoutElement>();
			
			// Copying the size lets the parent layout reserve room for the completed slot.
			layoutElement.preferredHeight = completeLayout.preferredHeight;
			layoutElement.preferredWidth = completeLayout.preferredWidth;			
		}
	}
}

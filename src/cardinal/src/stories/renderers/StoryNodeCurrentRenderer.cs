/*
 * On each dirty update, fires current when the subscribed node's state is Current and notCurrent
 * for every other state.
 */
using cardinal.src.stories.messages;
using cardinal.src.stories.data;
using UnityEngine;
using UnityEngine.Events;

namespace cardinal.src.stories.renderers
{
	public class StoryNodeCurrentRenderer : VersionedSubscriber<StoryNodeComponent>
	{
		[SerializeField]
		private UnityEvent notCurrent;
		[SerializeField]
		private UnityEvent current;

		protected override void dirtyUpdate()
		{
			if(Model.State == State.Current)
				current.Invoke();
			else
				notCurrent.Invoke();
		}
	}
}

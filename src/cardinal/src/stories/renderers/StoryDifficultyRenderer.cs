/*
 * Invokes the normal or master event to match the subscribed model's difficulty. Any other value
 * only logs an error and invokes neither event.
 */
using hydra.enums;
using cardinal.src.stories.data;
using UnityEngine;
using UnityEngine.Events;

namespace cardinal.src.stories.renderers
{
	public class StoryDifficultyRenderer : Subscriber<StoryDifficultyLevelData>
	{
		[SerializeField]
		private UnityEvent normal;
		[SerializeField]
		private UnityEvent master;

		protected override void modelChanged()
		{
			switch(Model.Difficulty)
			{
				case DifficultyLevel.Normal:
					normal.Invoke();
					break;
				case DifficultyLevel.Master:
					master.Invoke();
					break;
				default:
					Debug.LogError("Unknown difficulty level!", this);
					break;
			}
		}
	}
}

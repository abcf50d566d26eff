using UnityEngine;
using cardinal.src.stories.data;
using cardinal.src.stories.messages;
using cardinal.src.stories.renderers;

namespace cardinal.src.stories.map
{
	/// <summary>
	/// The one selected node of a story map: selecting a node deselects the last one. Locked
	/// nodes can't be selected.
	/// </summary>
	public class NodeSelection : MonoBehaviour
	{
		private StoryNodeRenderer selected;

		public void TrySelectNode(StoryNodeRenderer renderer, StoryNodeComponent node)
		{
			if(node.State == State.Locked || renderer == selected)
				return;

			if(selected != null)
				selected.UpdateSelection(false);

			selected = renderer;
			selected.UpdateSelection(true);
		}
	}
}

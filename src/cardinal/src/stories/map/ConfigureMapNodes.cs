using UnityEngine;
using solnerex.core;
using cardinal.src.stories.data;
using cardinal.src.stories.renderers;

namespace cardinal.src.stories.map
{
	/// <summary>
	/// Sets up the nodes of a story map. A node asked for with SetAutoDisplayNode is selected as
	/// soon as a renderer on the map shows it, which may be after the map content has loaded.
	/// </summary>
	public class ConfigureMapNodes : MonoBehaviour
	{
		private StoryNodeID autoDisplayNode;

		public void SetAutoDisplayNode(StoryNodeID nodeID)
		{
			autoDisplayNode = nodeID;
		}

		void Update()
		{
			if(autoDisplayNode == null)
				return;

			foreach(var renderer in GetComponentsInChildren<StoryNodeRenderer>())
			{
				if(renderer.Model != null && autoDisplayNode.Equals(renderer.Model.ID))
				{
					autoDisplayNode = null;
					Finder.FindOrThrow<NodeSelection>().TrySelectNode(renderer, renderer.Model);
					return;
				}
			}
		}
	}
}

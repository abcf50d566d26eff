/*
 * Once shouldUpdate is set, the next UpdateCard call triggers an update on the TriggeredComponent
 * of the card entity's parent. The private flag then blocks any further trigger for this module
 * instance.
 */
using UnityEngine;
using solnerex.core.rendererManagement.configData;
using solnerex.core.data.composition;
using solnerex.core.match;

namespace zen.src.match.renderAnimator
{
	public class UpdateDestinationRootModule : RenderRootModule
	{

		public bool shouldUpdate = false;

		private bool updated = false;

		protected override int ExecutionOrder {
			get 
			{
				// Executes after other transformRootModule
				return 192;
			}
		}

		public override void UpdateCard (RenderRoot root, DataComposition card, VisibilityConfiguration config)
		{
			if (shouldUpdate && !updated) {
				card.GetOne<EntityComponent>().Parent.GetOne<TriggeredComponent>().TriggerUpdate();
				updated = true;
			}
		}

	}

}

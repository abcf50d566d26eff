/*
 * When a card is updated, replaces the flavors in its visibility config with those of the root's
 * initial config, unless the serialized destinationPrefab flag is set.
 */
using UnityEngine;
using solnerex.core.rendererManagement.configData;
using solnerex.core.data.composition;
using src.match.renderManagement.flavoredRenderProvider;

namespace zen.src.match.renderAnimator
{
	public class TransformPrefabRootModule : RenderRootModule
	{
		[SerializeField]
		private bool destinationPrefab = false;

		protected override int ExecutionOrder {
			get 
			{
				// Executes after other transformRootModule
				return 192;
			}
		}

		public override void UpdateCard (RenderRoot root, DataComposition card, VisibilityConfiguration config)
		{
			if (!destinationPrefab)
			{
				FlavorConfig cardConfig = config.GetOne<FlavorConfig>();
				FlavorConfig inheritedConfig = root.InitialConfig.GetOne<FlavorConfig>();

				// Reset clears the hash as well, so after the inherited flavors are re-added the
				// hash reflects only them, and any flavors added earlier are dropped.
				cardConfig.Reset();

				cardConfig.AddFlavors(inheritedConfig.Flavors);
			}
		}

	}

}

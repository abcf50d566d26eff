using System.Collections.Generic;
using cardinal.card.data;
using cardinal.renderer.configData;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.rendererManagement.configData;
using hydra.match;
using UnityEngine;

namespace cardinal.src.ui.moz
{
	/// <summary>
	/// Match preview renderer that shows a detailed card parented to the handler's anchor.
	/// </summary>
	public class PlaymatMozContentRenderer : CardinalMozContentRenderer
	{
		protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
		{
			if (TargetData != null && cards.ContainsKey(TargetData))
			{
				var config = getConfig(cards, TargetData);

				var animData = config.GetOne<CardAnimationData>();

				//if it is not at rest, deactivate the moz
				//which will pass in a null IMozSource to the MozProvider and trigger it reload
				if (animData != null && !animData.AtRest)
				{
					Deactivate();
				}
			}

			//now call the base method 
			//because the moz may have been deactivated, it is important to call base method after deactivation
			base.updateCards(cards);
		}

        /// <summary>
        /// Hangers describe the shown item, so a CardStack target uses its item rather than the
        /// stack.
        /// </summary>
        protected override DataComposition getDataCompositionForHangers()
        {
            if (TargetData == null)
            {
                return null;
            }
            
            return generateShownDataForTargetData(TargetData);
        }

		protected override DataComposition generateShownDataForTargetData(DataComposition targetData)
		{
			if (targetData == null)
			{
				return null;
			}

			// A stack previews its item. Anything else falls back to the base behavior.
			if (targetData.TryGetOne(out CardStack cardStack))
			{
				return cardStack.GetItem();
			}

			return base.generateShownDataForTargetData(targetData);

		}

		protected override VisibilityConfiguration generateMockRenderConfigData()
        {
            var vizConfig = base.generateMockRenderConfigData();
            // The mock config gets a ModeData because updateRenderConfigData calls
            // GetOne<ModeData> on it.
            var mode = vizConfig.Add(new ModeData());
            mode.Mode = ModeData.DisplayMode.Detailed; 

            return vizConfig;
        }

		protected override void updateRenderConfigData(VisibilityConfiguration visConfig)
		{
			//call the base
			base.updateRenderConfigData(visConfig);

			//our own logic after the config data updates
			visConfig.GetOne<ModeData>().Mode = ModeData.DisplayMode.DetailedNoCollider;
			// Parenting to targetParent with its colliders disabled keeps the preview from taking
			// pointer hits away from the card under it.
			visConfig.GetOne<HierarchyData>().Parent = targetParent;
			visConfig.GetOne<ColliderData>().ColliderDisabled = true;
			var hintConfig = visConfig.GetOne<HintConfig>();

		    // Hints are enabled only for cards whose parent is a hand.
		    hintConfig.Hintable = (
                TargetData.TryGetOne(out EntityComponent ec) &&
                EntityUtil.IsHand(ec.Parent)
                );


            visConfig.Transform = new GlobalTransform(targetParent);
		}
	}
}

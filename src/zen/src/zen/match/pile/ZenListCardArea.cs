/*
 * Places the children of the entity from the nearest parent SubscriptionProvider, up to cycleLimit
 * of them, at this object's transform with a configured visibility, display mode and render layer.
 */
using cardinal.renderer.configData;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DisplayMode = zen.match.renderer.ModeConfig.DisplayMode;

namespace zen.src.zen.match.pile
{
	public class ZenListCardArea : RenderRequester
	{
		EntityComponent entityComponent;
		[SerializeField] private bool showCard = true;
		[SerializeField] private DisplayMode displayMode = DisplayMode.Lantern;
		[SerializeField] private MatchCardLayer layer = MatchCardLayer.PlayAreas;
		[SerializeField] private int cycleLimit = int.MaxValue;

		public ZenListCardArea() { }

		protected override void  start()
		{
			base.start();
		}

		void OnEnable()
		{
			// The entity is resolved again on each enable; until the provider has data,
			// updateCards does nothing.
			StartCoroutine(GetEntity());

		}

		private IEnumerator GetEntity()
		{
			SubscriptionProvider provider = GetComponentInParent<SubscriptionProvider>();

			// Polls once per frame until the provider's Data is set.
			while (provider.Data == null) { yield return null; }
			entityComponent = provider.Data.GetOne<EntityComponent>();

		}

		protected override void  updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
		{
			if (entityComponent != null)
			{
				int i = 0;
				// One shared transform, so all children stack at this object's position.
				GlobalTransform globalTransform = new GlobalTransform(transform);
				foreach(EntityComponent component in entityComponent.Children)
				{
					// With cycleLimit 3 and five children, only the first three are configured;
					// the default int.MaxValue leaves no cap.
					if (i >= cycleLimit) break;
					VisibilityConfiguration config = getConfig(cards, component);
					config.GetOne<HierarchyData>().Parent = transform;
					config.Transform = globalTransform;
					config.Show = showCard;
					config.GetOne<global::zen.match.renderer.ModeConfig>().Mode = displayMode;
					i++;
				}
			}
		}

		public override int Layer { get { return (int)layer; } }


	}
}

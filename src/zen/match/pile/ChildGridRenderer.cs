/*
 * Keeps a GridCardArea's cards in step with the watched entity: on each dirty update it hands over
 * the entity's children.
 */
using solnerex.core.match;
using solnerex.core.render;
using UnityEngine;

namespace zen.match.pile
{
	[RequireComponent(typeof(GridCardArea))]
	public class ChildGridRenderer : VersionedSubscriber<EntityComponent>
	{
		private GridCardArea list;

		public ChildGridRenderer()
		{
		}

		private void Awake()
		{
			list = GetComponent<GridCardArea>();
		}

		protected override void dirtyUpdate()
		{
			list.Cards = model.Children;
		}
	}
}

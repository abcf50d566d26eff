/*
 * Activates this object when the entity read from the subscribed data has no children, and
 * deactivates it otherwise.
 */
using System;
using System.Linq;
using solnerex.core.match;
namespace zen.src.match.monobehaviours
{
	internal class PileEmptyRenderer : VersionedSubscriber<EntityComponent>
	{
		protected override void dirtyUpdate()
		{
			int children = base.Data.GetOne<EntityComponent>().Children.Count<EntityComponent>();
			base.gameObject.SetActive(children == 0);
		}
	}
}

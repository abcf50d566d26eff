/*
 * Walks every archetype's data composition and calls Clear on each component that implements
 * IHasCachedData. execute finishes without yielding.
 */
using System.Collections;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.data.composition;

namespace cardinal.data
{
	public class ClearCachedDataCommand : Command
	{
		protected override IEnumerator execute()
		{
			var archetypes = Archetypes.Find().All;
			foreach (var pair in archetypes)
			{
				foreach (DataComponent component in pair.Value.Composition)
				{
					var cached = component as IHasCachedData;
					if (cached != null)
					{
						cached.Clear();
					}
				}
			}

			yield break;
		}
	}
}

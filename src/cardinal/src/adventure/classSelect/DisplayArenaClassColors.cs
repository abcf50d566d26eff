/*
 * Whenever the subscribed SimpleColorData model changes, passes it to the required
 * AdventureNodeColors component on the same object.
 */
using cardinal.data;
using cardinal.src.adventure.adventureMap;
using UnityEngine;

namespace cardinal.src.adventure.classSelect
{
	[RequireComponent(typeof(AdventureNodeColors))]
	public class DisplayArenaClassColors : Subscriber<SimpleColorData>
	{
		protected override void modelChanged()
		{
			base.modelChanged();
			var nodeColors = GetComponent<AdventureNodeColors>();
			nodeColors.SetColors(model);
		}
	}
}

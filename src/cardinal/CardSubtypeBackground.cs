/*
 * Shows the child object only while the card type model's display string is non-empty, and
 * rechecks this at start and on each dirty update.
 */
using UnityEngine;
using hydra.enums;
using cardinal.data;
using cardinal;

namespace cardinal
{
	public class CardSubtypeBackground : VersionedSubscriber<HydraCardTypeData>
	{
		[SerializeField]
		private GameObject childObject;

		protected override void start()
		{
			dirtyUpdate();
		}

		protected override void dirtyUpdate()
		{
			if ( model != null )
			{
				childObject.SetActive( !string.IsNullOrEmpty( model.DisplayString ) );
			}
		}
	}
}

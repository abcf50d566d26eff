/*
 * Shows a child object only while the subscribed card type data lists at least one of the
 * configured supertypes, and hides it whenever there is no model.
 */
using cardinal.src.ui;
using solnerex.core;
using solnerex.core.data;
using hydra.enums;
using UnityEngine;

namespace cardinal.card
{
	public class SuperTypeVisibility : VersionedSubscriber<HydraCardTypeData>
	{
		[SerializeField]
		private Supertypes[] validTypes;

		[SerializeField]
		private GameObject childObject;

		protected override void start()
		{
			dirtyUpdate();
		}

		protected override void dirtyUpdate()
		{
			if (base.model != null)
			{
				bool isActive = false;
				foreach (Supertypes type in validTypes)
				{
					if (base.model.Supertypes.Contains(type))
					{
						isActive = true;
						break;
					}
				}
				// SetActive is called only when the wanted state differs from the current one.
				if (childObject.activeSelf != isActive)
				{
					childObject.SetActive(isActive);
				}
			}
			else if (childObject.activeSelf)
			{
				childObject.SetActive(false);
			}
		}
	}
}

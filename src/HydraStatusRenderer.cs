/*
 * Keeps one instance of effectPrefab parented under this object while the model contains the
 * configured status. The instance is created when the status appears and destroyed when it is
 * gone.
 */
using UnityEngine;
using hydra.enums;
using System.Linq;

public class HydraStatusRenderer : VersionedSubscriber<HydraStatusData>
{
	[SerializeField]
	Statuses status;
	[SerializeField]
	GameObject effectPrefab;

	GameObject effectInstance;

	#region implemented abstract members of VersionedSubscriber

	protected override void dirtyUpdate()
	{
		if (model.Contains(status))
		{
			// This check stops repeated updates from spawning duplicate effects.
			if (effectInstance == null)
			{
				effectInstance = Instantiate<GameObject>(effectPrefab);
				effectInstance.ParentToAndZero(transform);
			}
		}
		else if (effectInstance != null)
		{
			Destroy(effectInstance);
			effectInstance = null;
		}
	}

	#endregion
}

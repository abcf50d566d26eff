/*
 * Restricts mouse picking to one camera and one layer mask. GetHits fills the caller's list
 * through RayUtil with all hits, sorted, while GetBestHit casts a single Physics.Raycast and wraps
 * the first hit together with the camera. Subclasses can override either method and still reach
 * the layer-mask query through useLayerMask.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomLayerMouseManagerOverride : MonoBehaviour, IOverrideMouseManager, IGameObject
{
	[SerializeField]
	protected Camera cam;
	[SerializeField]
	protected LayerMask layersToInclude;

	#region IOverrideMouseManager implementation
	public virtual void GetHits(Vector3 screenPosition, List<RaycastHit> hits)
	{
		useLayerMask( screenPosition, hits );
	}

	protected void useLayerMask( Vector3 screenPosition, List<RaycastHit> hits )
	{
		RayUtil.RaycastAllSortedIgnoreOverride(cam, screenPosition, layersToInclude, hits);
	}

	public virtual CameraRaycastHit? GetBestHit( Vector3 screenPosition )
	{
		RaycastHit hitInfo;
		// The ray length is the camera's depth span, far minus near, so far 1000 and near 0.3 give
		// 999.7 units.
		if( Physics.Raycast(cam.ScreenPointToRay(screenPosition), out hitInfo, cam.farClipPlane - cam.nearClipPlane, layersToInclude ) )
			return new CameraRaycastHit(cam,hitInfo);
		
		return null;
	}
	#endregion

	GameObject IGameObject.gameObject { get { return gameObject; } }
	Transform IGameObject.transform { get { return transform; } }
}

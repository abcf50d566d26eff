/*
 * Spawns one platform under this object for a water tile: when the model names a platform image
 * and no child exists yet, the first entry whose name matches is instantiated here; otherwise a
 * warning is logged.
 */
using UnityEngine;
using zen.data;

public class PlatformMeshRenderer : VersionedSubscriber<WaterTileData>
{
	[System.Serializable]
	public class Entry
	{	
		public string name;
		public GameObject prefab;
	}
	
	[SerializeField]
	private Entry[] platforms = new Entry[0];

	protected override void dirtyUpdate()
	{
		// The child count check stops a second platform being built on later updates.
		if( model.PlatformImage != null  &&
		    transform.childCount == 0 )
		{
			GameObject prefabToCreate = null;
			foreach( Entry platformEntry in platforms )
			{
				if( platformEntry.name == model.PlatformImage )
				{
					prefabToCreate = platformEntry.prefab;
					break;
				}
			}
			
			if( prefabToCreate != null )
			{
				GameObject platform = Instantiate( prefabToCreate, transform.position, Quaternion.identity ) as GameObject;
				platform.transform.parent = transform;
				platform.transform.localRotation = Quaternion.identity;
				platform.transform.localScale = Vector3.one;
			}
			else
			{
				Debug.LogWarning( "No prefab for " + model.PlatformImage );
			}
			
		
		}
	}
}

/*
 * Spawns a pavilion platform prefab under this object once the tile's PavilionPlayerOrientation is
 * non-negative, picking the prefab by that orientation and firing an animator trigger on the copy.
 */
using UnityEngine;
using zen.data;

public class PavilionMeshRenderer : VersionedSubscriber<WaterTileData>
{
	[SerializeField] private GameObject[] platforms = new GameObject[0]{};
	private int orientation = -1;

	protected override void modelChanged()
	{
		if (Model.PavilionPlayerOrientation >= 0)
		{
			orientation = Model.PavilionPlayerOrientation;
			CreatePavilion("ShowPavilion");
		}
	}

	protected override void dirtyUpdate()
	{
		// Only spawns while none has been created yet; orientation is recorded here, so repeated
		// updates do not spawn again.
		if (Model.PavilionPlayerOrientation >= 0 && orientation == -1)
		{
			orientation = Model.PavilionPlayerOrientation;
			// Orientation 4 or above fires ShowPavilion, while 0 to 3 fire AddPavilion.
			if (Model.PavilionPlayerOrientation >= 4)
			{
				CreatePavilion("ShowPavilion");
			}
			else
			{
				CreatePavilion("AddPavilion");
			}
			
		}
	}

	private void CreatePavilion(string trigger)
	{
		// Indexes by the model's current orientation, not the stored field, so the value must be
		// below platforms.Length; a null slot spawns nothing.
		GameObject pavilionPlatform = platforms[Model.PavilionPlayerOrientation];
		if (pavilionPlatform != null)
		{
			GameObject platform = Instantiate(pavilionPlatform, transform.position, Quaternion.identity) as GameObject;
			platform.transform.parent = transform;
			platform.transform.localRotation = Quaternion.identity;
			platform.transform.localScale = Vector3.one;

			platform.GetComponent<Animator>().SetTrigger(trigger);
		}
	}
}

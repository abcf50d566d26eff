/*
 * Shows the lanterns of a water tile: a prefab picked by the model's color at slot index is
 * spawned under this object and turned by index quarter turns, and its animators get flags for
 * lying under a PondArea and for having a pavilion. The stored orientation, with -1 meaning none
 * read yet, stops further pavilion flag updates once the model reports any other value.
 */
using UnityEngine;
using zen.data;
using zen.src.zen.match.pile;

/// <summary>
/// Listens to changes to the WaterTileData that it's associated with,
/// graphically displays those changes.
/// </summary>
public class LanternMeshRenderer : VersionedSubscriber<WaterTileData>
{

	[SerializeField]
	private int index = 0;
	[SerializeField]
	private GameObject[] lanterns = new GameObject[0];
	private int pavilionPlayerOrientation = -1;
	private GameObject lanternGroup = null;
	protected override void modelChanged()
	{
		if (model.Colors != null) {
			// The slot wraps every four: index 5 reads color 1 and turns 450 degrees, the same as
			// 90.
			lanternGroup = (GameObject) Instantiate(lanterns[(int)model.Colors[index % 4]], transform.position, Quaternion.identity);
			lanternGroup.transform.parent = transform;
			lanternGroup.transform.localRotation = Quaternion.Euler(0,index*90,0);
			lanternGroup.transform.localScale = Vector3.one;
			foreach (Animator anim in lanternGroup.GetComponentsInChildren<Animator>()) {
				anim.SetBool("OnWater", GetComponentInParent<PondArea>() != null);
			}
		}
		if (lanternGroup != null && pavilionPlayerOrientation == -1) {
			foreach (Animator anim in lanternGroup.GetComponentsInChildren<Animator>()) {
				pavilionPlayerOrientation = Model.PavilionPlayerOrientation;
				anim.SetBool("ShowPavilion", Model.PavilionPlayerOrientation >= 0);
			}
		}
	}

	protected override void dirtyUpdate()
	{
		if (lanternGroup != null  && pavilionPlayerOrientation == -1) {
			foreach (Animator anim in lanternGroup.GetComponentsInChildren<Animator>()) {
				pavilionPlayerOrientation = Model.PavilionPlayerOrientation;
				anim.SetBool("AddPavilion", Model.PavilionPlayerOrientation >= 0);
			}
		}
	}
}

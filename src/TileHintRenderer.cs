/*
 * Shows colour hints per direction: each anchor holds one instantiated colour prefab whose
 * Animator Visible flag is toggled, and Dispose hides every hint before removing the whole object
 * after a delay.
 */
using System.Collections;
using UnityEngine;
using zen.enums;
using zen.match.renderer;

public class TileHintRenderer : MonoBehaviour
{
	[SerializeField]
	private Transform[] colorPrefabs = new Transform[0];

	[SerializeField]
	private Transform[] anchors = new Transform[0];

	[SerializeField]
	private float lifespanAfterHidden = 5;

	public TileHintRenderer() { }

	public void SetColor(int direction, Colors color)
	{
		// Clearing the anchor first keeps one hint per direction; the colour enum value indexes
		// colorPrefabs, so it must be in range.
		GameObjectUtil.DestroyAllChildren(anchors[direction], null);
		Transform transform = GameObject.Instantiate<Transform>(colorPrefabs[(int)color]);
		transform.parent = anchors[direction];
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
		transform.localRotation = Quaternion.identity;
		// New hints start hidden until Show is called for that direction.
		transform.GetComponent<Animator>().SetBool("Visible", false);
	}

	public void Show(int direction)
	{
		foreach(Animator anim in anchors[direction].GetComponentsInChildren<Animator>())
		{
			anim.SetBool("Visible", true);
		}
	}

	public void Hide(int direction)
	{
		foreach (Animator anim in anchors[direction].GetComponentsInChildren<Animator>())
		{
			anim.SetBool("Visible", false);
		}
	}

	public void Dispose()
	{
		foreach (Animator anim in GetComponentsInChildren<Animator>())
		{
			anim.SetBool("Visible", false);
		}
		// Destruction waits lifespanAfterHidden seconds after the Visible flags are cleared.
		StartCoroutine(Destroy());
		
	}

	public IEnumerator Destroy()
	{
		yield return new WaitForSeconds(lifespanAfterHidden);
		Destroy(gameObject);
	}
}

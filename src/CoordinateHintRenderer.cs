using UnityEngine;
using System.Collections;
using zen.enums;

/// <summary>
/// Creates the hint at the specified location.
/// Triggers its animation state.
/// When this animation is finished, the game object destroys itself.
/// </summary>
public class CoordinateHintRenderer : MonoBehaviour
{
	#region Variables as specified in Unity

	/// <summary>
	/// Colors that can be used for the hint, one for each member enum.
	/// </summary>
	[SerializeField]
	private Transform[] colorPrefabs = new Transform[0];

	/// <summary>
	/// Positions that correspond to the Directions enum, where the hint gets placed when created.
	/// </summary>
	[SerializeField]
	private Transform[] anchors = new Transform[0];

	/// <summary>
	/// The duration of the destroy animation.
	/// We will delay the actual Destroy action by this much.
	/// </summary>
	[SerializeField]
	private float lifespanAfterHidden = 5f;

	#endregion

	#region Functions

	/// <summary>
	/// Creates a hint.
	/// Does not yet play the animation.
	/// </summary>
	public void SetColor(Directions direction, Colors color)
	{
		// The enum value is used directly as an index, so colorPrefabs must hold one entry per
		// Colors member in enum order, and anchors one per Directions member.
		Transform hint = Instantiate(colorPrefabs[(int)color]);
		// Parenting before zeroing the local transform makes the hint sit exactly on the anchor,
		// taking its rotation and scale.
		hint.parent = anchors[(int)direction];
		hint.localPosition = Vector3.zero;
		hint.localRotation = Quaternion.identity;
		hint.localScale = Vector3.one;
	}

	/// <summary>
	/// Unsets visible to trigger the animatinos to transition to the end state.
	/// Then starts the destroy coroutine.
	/// </summary>
	public void Dispose()
	{
		// Only animators present at this moment get the "Visible" flag cleared; hints added after
		// Dispose keep playing.
		foreach( Animator animator in GetComponentsInChildren<Animator>() )
		{
			animator.SetBool( "Visible", false );
		}
		StartCoroutine( Destroy() );
	}
	
	/// <summary>
	/// Delays the self-destruct so that the animation has time to finish.
	/// Self-destructs.
	/// </summary>
	public IEnumerator Destroy()
	{
		// Destroying the object earlier would cut the fade short, so lifespanAfterHidden should be
		// at least as long as the hide animation.
		yield return new WaitForSeconds( lifespanAfterHidden );
		Destroy( gameObject );
	}
	
	#endregion
}

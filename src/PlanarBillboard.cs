/*
 * Each frame turns this object to look along the reference object's forward or right axis,
 * whichever, with its sign, lies closer to a direction perpendicular to world right and the
 * reference's up, easing toward it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PlanarBillboard : MonoBehaviour
{
	[SerializeField]
	GameObject referenceObject;
	[SerializeField]
	float speedFactor = 10.0f;
	[SerializeField]
	float horizontalScaleBias = 0.5f;

	void Start()
	{
		if(referenceObject == null)
		{
			referenceObject = gameObject;
		}
	}
	
	void Update ()
	{
		if(referenceObject == null)
		{
			return;
		}
		
		// When the reference's up is parallel to world right this product vanishes, so forward is
		// used instead.
		var cross = Vector3.Cross(Vector3.right, referenceObject.transform.up);
		if(Mathf.Approximately(cross.sqrMagnitude, 0))
		{
			cross = referenceObject.transform.forward;
		}
		
		var zCross = Vector3.Dot(referenceObject.transform.forward, cross);
		var xCross = Vector3.Dot(referenceObject.transform.right, cross);
		
		// A bias below 1 favours forward: at the default 0.5, zCross 0.3 against xCross 0.5 still
		// picks forward because 0.3 >= 0.25.
		if(Mathf.Abs(zCross) >= Mathf.Abs(xCross) * horizontalScaleBias)
		{
			cross = Mathf.Sign(zCross) * referenceObject.transform.forward;
		}
		else
		{
			cross = Mathf.Sign(xCross) * referenceObject.transform.right;
		}
		
		var targetRotation = Quaternion.LookRotation(cross, referenceObject.transform.up);
		// Slerp moves only part of the way each frame; a step of 1 or more reaches the target at
		// once.
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * speedFactor);
	}
}

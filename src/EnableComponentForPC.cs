/*
 * Enables the assigned component when this object awakes, without checking the platform.
 */
using UnityEngine;

public class EnableComponentForPC : MonoBehaviour
{
	[SerializeField]
	private MonoBehaviour pcComponent;

	void Awake()
	{
		pcComponent.enabled = true;
	}
}

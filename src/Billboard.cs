/*
 * Each frame turns this object to face the direction the main camera faces.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Billboard : MonoBehaviour
{
	private Camera mainCamera;
	
	void Start()
	{
		mainCamera = Camera.main;
	}

	void Update ()
	{
		var targetVector = mainCamera.transform.forward;
		transform.LookAt(transform.position + targetVector);
	}
}

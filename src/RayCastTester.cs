/*
 * Subscribes to press-ended input events on start. Each released press is raycast through all
 * cameras at its current position, and every hit object's name is printed on screen.
 */
using solnerex.core;
using solnerex.core.events;
using solnerex.core.input;

using UnityEngine;

using zen.src.ui;

public class RayCastTester : MonoBehaviour {

	InputManager input;

	void Start() {
		ScreenLogger.Log("Showing ray casts on press.");
		input = InputManager.Find();
		input.AddListener<PressEndedEvent>(onPressed);
	}

	void onPressed(PressEndedEvent evt) {
		Debug.Log("testing RayCast press:" + evt.Press.GetType());

		var raycastHit = RayUtil.RacastQueryInAllCameras(evt.Press.Current.Position).Data;

		foreach(var cHit in raycastHit) {
			var hit = cHit.Hit;
			ScreenLogger.Log(hit.transform.name);
		}
	}
}

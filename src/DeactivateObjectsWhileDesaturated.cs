/*
 * Hides a list of objects while the card saturation controller on this object or a parent reports
 * desaturated, and shows them otherwise. Start finds the controller once, and Update re-applies
 * the state each frame.
 */
using UnityEngine;
using System.Collections.Generic;

using game;

public class DeactivateObjectsWhileDesaturated : MonoBehaviour
{
	private CardSaturationController cardSaturationController;
	[SerializeField]
	private List<GameObject> gameObjectsControlled = new List<GameObject>();

	void Start()
	{
		cardSaturationController = GetComponentInParent<CardSaturationController>();
		if (gameObjectsControlled == null || gameObjectsControlled.Count == 0)
		{
			Debug.LogWarning("MatchActiveStateToCardSaturation is missing GameObjects to control, and will have no effect!");
		}
	}
		
	void Update()
	{
		if(cardSaturationController != null)
		{
			bool targetState = !cardSaturationController.Desaturated;
			foreach (GameObject obj in gameObjectsControlled)
			{
				// SetActive is called only on a change, so objects already in the target state are
				// left alone.
				if (obj.activeSelf != targetState)
				{
					obj.SetActive(targetState);
				}
			}
		}
	}
}

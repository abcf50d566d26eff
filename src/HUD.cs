/*
 * Each frame, moves every registered HUDElement whose LockToHUD is set to the point a HUDModel
 * gives for its anchor, using either LocalZ or the element's own local z. Before that, it
 * refreshes a sibling CameraResolutionControl if one exists and builds the HUDModel from this
 * camera on first use. Elements add and remove themselves.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class HUD : MonoBehaviour
{
	public float LocalZ;

	public bool UseLocalZ = true;

	private CameraResolutionControl crc;

	private HUDModel model;

	private float lastUpdate = -1;

	private HashSet<HUDElement> elements = new HashSet<HUDElement>();

	void Awake()
	{
		crc = gameObject.GetComponent<CameraResolutionControl>();
	}

	void updatePoints()
	{
		if (Time.time != lastUpdate)
		{
			if (crc != null)
			{
				crc.UpdateViewport();
			}
			// Update reads model right after this call, so it must be non-null from the first
			// frame on.
			if (model == null)
			{
				model = new HUDModel(GetComponent<Camera>());
			}
		}
	}

	public void AddElement(HUDElement element)
	{
		elements.Add(element);
	}

	public void RemoveElement(HUDElement element)
	{
		elements.Remove(element);
	}

	void Update()
	{
		updatePoints();
		foreach (HUDElement element in elements)
		{
			if (element.LockToHUD)
			{
				Vector3 pos;
				if (UseLocalZ)
				{
					pos = model.GetPosition(element.Anchor, LocalZ);
				}
				else
				{
					pos = model.GetPosition(element.Anchor, element.transform.localPosition.z);
				}
				// Writing the transform only on a real change avoids touching elements that are
				// already in place.
				if (element.transform.position != pos)
				{
					element.transform.position = pos;
				}
			}
		}
	}

	void OnDisable()
	{
		// After the HUD is enabled again, an element is tracked again only once its own OnEnable
		// runs.
		elements.Clear();
	}
}

/*
 * Implements the mouse-override interface as a camera component that reports nothing under the
 * pointer and exposes its own GameObject and Transform.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using solnerex.core;
using solnerex.core.input;
using System.Collections.Generic;

[RequireComponent(typeof(Camera))]
public class IgnoreMouseManager : MonoBehaviour, IOverrideMouseManager, IGameObject
{
	/// <summary>
	/// Leaves the list untouched, so callers get no hits.
	/// </summary>
	public void GetHits(Vector3 screenPosition, List<RaycastHit> hits)
	{
	}

	public CameraRaycastHit? GetBestHit(Vector3 screenPosition)
	{
		return null;
	}

	GameObject IGameObject.gameObject
	{
		get { return this.gameObject; }
	}

	Transform IGameObject.transform
	{
		get { return this.transform; }
	}
}

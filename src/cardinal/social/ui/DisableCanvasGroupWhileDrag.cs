/*
 * Lets this object's CanvasGroup block raycasts only while the found DragProvider is not dragging.
 */
using solnerex.core;
using UnityEngine;

namespace cardinal.social.ui
{
	[RequireComponent(typeof(CanvasGroup))]
	public class DisableCanvasGroupWhileDrag : MonoBehaviour
	{
		private CanvasGroup cg;
		private DragProvider drag;

		private void Awake()
		{
			GameObjectUtil.GetComponentOrThrow(this, out cg);
			// Starts non-blocking until Update reads the drag state.
			cg.blocksRaycasts = false;
		}

		private void Start()
		{
			Finder.FindOrThrow(out drag);
		}

		private void Update()
		{
			cg.blocksRaycasts = !drag.IsDragging;
		}
	}
}

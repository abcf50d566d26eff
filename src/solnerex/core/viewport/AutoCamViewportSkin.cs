/*
 * Creates its own camera during awake, orthographic or perspective according to the serialized
 * fields, and hands it to the viewport wrapped in a VersionedViewportCamera. Each update reapplies
 * the projection mode and the ortho size or field of view, so inspector edits take effect live.
 * Near and far planes are set only when the camera is created.
 */
using UnityEngine;

namespace solnerex.core.viewport
{
	public class AutoCamViewportSkin:SimpleViewportSkin
	{
		[SerializeField]
		private bool isOrthoCamera = true;
		[SerializeField]
		private float cameraOrthoSize = 1f;
		[SerializeField]
		private float cameraPerspectiveFieldOfView = 60f;
		[SerializeField]
		private float cameraPerspectiveNear = .3f;
		[SerializeField]
		private float cameraFar = 10f;
		protected override void awake()
		{
			base.awake();
			Camera cam;
			if(isOrthoCamera)
			{
				// The orthographic camera is created with a near plane of 0, and
				// cameraPerspectiveNear is not used for it.
				cam = ViewportManager.CreateOrtho(cameraOrthoSize, 0f, cameraFar);
			}else
			{
				cam = ViewportManager.CreatePerspective(cameraPerspectiveFieldOfView, cameraPerspectiveNear, cameraFar);	
			}
			viewport.Camera = cam.gameObject.AddComponent<VersionedViewportCamera>();
		}

		protected override void update()
		{
			base.update();
			applyFields();
		}
		private void applyFields()
		{
			viewport.Camera.Camera.orthographic = isOrthoCamera;
			if(isOrthoCamera)
			{
				viewport.Camera.Camera.orthographicSize = cameraOrthoSize;
			}else
			{
				viewport.Camera.Camera.fieldOfView = cameraPerspectiveFieldOfView;
			}
		}
	}
}

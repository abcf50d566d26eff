/*
 * Modal backdrop that isolates dialogs by fading every non-exempt camera to black, then disabling
 * those cameras and enabling isolationCamera. Close re-enables the cameras and fades back in
 * without waiting. Graphic raycasters follow the enabled state of their event cameras, so UI
 * rendered by disabled cameras stops receiving input. The open flag ignores repeated Open calls
 * and stops a fade that finishes after Close from disabling the cameras again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.ui.camera;
using solnerex.core.ui.camera.commands;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.dialogs
{
	public class IsolatedDialogModal : MonoBehaviour, IDialogModal, IGameObject
	{
		[SerializeField]
		private float fadeDuration = 0.25f;

		[SerializeField]
		private Camera[] exemptCameras;
		[SerializeField]
		private Camera isolationCamera;

		[SerializeField]
		private Button button;

		private IEnumerable<Camera> fadedCameras;
		private IEnumerable<GraphicRaycaster> graphicRaycasters;

		private HashSet<Camera> exemptSet;

		private Command fadeCommand;

		private bool open;

		private void Start()
		{
			// Built in Start, so Open relies on this component having started.
			exemptSet = new HashSet<Camera>(exemptCameras);
			exemptSet.Add(isolationCamera);
		}

		public Button Button { get { return button; } }

		public bool Active { get { return open; } }

		public bool Animating
		{
			get
			{
				return fadeCommand != null && !fadeCommand.Completed;
			}
		}

		public IEnumerator Open()
		{
			if (open)
			{
				yield break;
			}

			open = true;

			fadedCameras = Camera.allCameras.Where(camera => !exemptSet.Contains(camera));
			graphicRaycasters = FindObjectsOfType<GraphicRaycaster>();
			fadeCommand = new CameraFade(fadedCameras.Select(camera => camera.GetComponent<FadableCamera>()).Where((FadableCamera fader) => fader != null), Color.black, 0, 1, fadeDuration, iTween.GetEasingFunction(iTween.EaseType.easeInOutSine).Invoke).Then((CameraFade fade) => { if (open) { setCameras(fadedCameras, graphicRaycasters, false); } }).AsCommand();
			yield return fadeCommand.Execute();
		}

		private void setCameras(IEnumerable<Camera> cameras, IEnumerable<GraphicRaycaster> rayCasters, bool state)
		{
			foreach (Camera camera in cameras)
			{
				camera.enabled = state;
			}
			// The isolation camera is always set opposite to the faded cameras.
			isolationCamera.enabled = !state;

			foreach (GraphicRaycaster caster in rayCasters)
			{
				// Raycasters without an event camera are left unchanged.
				if (caster.eventCamera != null)
				{
					caster.enabled = caster.eventCamera.enabled;
				}
			}
		}

		public void Close()
		{
			open = false;
			// Cameras destroyed while the modal was open are skipped.
			IEnumerable<Camera> cameras = fadedCameras.Where(camera => camera != null);
			IEnumerable<FadableCamera> faders = cameras.Select(camera => camera.GetComponent<FadableCamera>()).Where((FadableCamera fader) => fader != null);
			graphicRaycasters = FindObjectsOfType<GraphicRaycaster>();
			setCameras(cameras, graphicRaycasters, true);
			fadeCommand = new CameraFade(faders, Color.black, 1, 0, fadeDuration, iTween.GetEasingFunction(iTween.EaseType.easeInOutSine).Invoke).AsCommand();
			// Not awaited: Close returns immediately while Animating reports the fade until it
			// completes.
			fadeCommand.Execute();
		}

		GameObject IGameObject.gameObject
		{
			get { return gameObject; }
		}

		Transform IGameObject.transform
		{
			get { return transform; }
		}
	}
}

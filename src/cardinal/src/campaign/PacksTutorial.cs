/*
 * Runs the pack-opening tutorial while the ShowPackTutorial preference is on. Start waits for the
 * PackOpenScene model and then shows a pointer on the pack until the model leaves Ready. Awake
 * chooses between the mobile and desktop pointers. With a cursor, the drag controller's event
 * tracks the drag so the pointer can switch between the pack and the drop area. Start then saves
 * the preference as false, hands that save request to the model, and waits on the model's
 * TutorialCompleted.
 */
using UnityEngine;
using System.Collections;
using cardinal.src.commerce.openPacks;
using solnerex.core;
using solnerex.core.input;
using solnerex.core.settings.serverSettings;
using solnerex.core.settings.serverSettings.definitions;
using cardinal.preferences;

namespace cardinal.src.campaign
{
	public class PacksTutorial : MonoBehaviour
	{
		PackDragController.DragState drag;
		GameObject packDoinkerToUse = null;
		bool needToRemoveHandler = false;

		[SerializeField]
		GameObject packDoinker = null;
		[SerializeField]
		GameObject mobilePacksDoinker = null;
		[SerializeField]
		GameObject dropAreaDoinker = null;
		[SerializeField]
		PackDragController dragController = null;


		void Awake ()
		{
			packDoinker.SetActive(false);
			mobilePacksDoinker.SetActive(false);
			dropAreaDoinker.SetActive(false);

			// Chosen once here, and used by both the mouse step and the touch step.
			packDoinkerToUse = Application.isMobilePlatform ? mobilePacksDoinker : packDoinker;
		}

		IEnumerator Start ()
		{
			if ((bool)Prefs.ShowPackTutorial)
			{
				PackOpenScene packScene;
				Finder.FindOrThrow(out packScene);
				// Wait until the scene is loaded and we have a model.
				while (packScene.Model == null)
				{
					yield return null;
				}

				OpenPackModel model = packScene.Model;

				if (InputManager.Find().Cursor.HasValue)
				{
					// Mouse controls
					yield return StartCoroutine(step1Mouse(model));
				}
				else
				{
					// Touch controls.
					yield return StartCoroutine(step1Touch(model));
				}
					
				// The model gets the save request so that TutorialCompleted needs both the saved
				// preference and at least one opened pack.
				model.SetPrefSaveRequest(Prefs.ShowPackTutorial.Set(false));
				packDoinker.SetActive(false);

				while (!model.TutorialCompleted)
				{
					// Wait until we've completed this tutorial.
					yield return null;
				}
			}
		}

		IEnumerator step1Mouse (OpenPackModel model)
		{
			dragController.OnDragStateChanged += handleDragStateChanged;
			// removeHandler runs at the end of this step and again from OnDestroy, and this flag
			// makes it unsubscribe only once.
			needToRemoveHandler = true;

			while (model.CurrentState == OpenPackModel.State.Ready)
			{
				// The pack pointer shows only while idle and the drop-area pointer only while
				// dragging, so picking up a pack hides the first and shows the second.
				setActive(packDoinkerToUse, drag == PackDragController.DragState.IDLE);

				// Mobile doesn't have bottom bar files and does its own thing.
				if (!Application.isMobilePlatform)
				{
					setActive(dropAreaDoinker, drag == PackDragController.DragState.Dragging);
				}

				yield return null;
			}
				
			setActive(packDoinkerToUse, false);
			if (!Application.isMobilePlatform)
			{
				setActive(dropAreaDoinker, false);
			}

			removeHandler();
		}

		IEnumerator step1Touch (OpenPackModel model)
		{
			packDoinkerToUse.SetActive(true);
			while (model.CurrentState == OpenPackModel.State.Ready)
			{
				#pragma warning disable 1710
				yield return null;
				#pragma warning restore 1710
			}
			packDoinkerToUse.SetActive(false);
		}

		void setActive (GameObject obj, bool active)
		{
			// This runs every frame, so SetActive is called only when the state actually changes.
			if (obj.activeSelf != active)
			{
				obj.SetActive(active);
			}
		}

		void OnDestroy ()
		{
			removeHandler();
		}

		void removeHandler ()
		{
			if (needToRemoveHandler)
			{
				dragController.OnDragStateChanged -= handleDragStateChanged;
				needToRemoveHandler = false;
			}
		}

		void handleDragStateChanged (PackDragController.DragState oldState, PackDragController.DragState newState)
		{
			// Only the new state is kept, and step1Mouse reads it on each frame.
			this.drag = newState;
		}
	}
}

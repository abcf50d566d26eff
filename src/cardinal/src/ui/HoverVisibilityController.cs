/*
 * Swaps two sets of objects on hover: during hover objectsToEnable are active and objectsToDisable
 * inactive, and the reverse otherwise. Hover starts only while the InputManager reports a cursor
 * value. Start applies the not-hovering state.
 */
namespace cardinal.src.ui {
	using solnerex.core.input;

	using UnityEngine;
	using UnityEngine.EventSystems;

	using System.Collections.Generic;
	
	
	public class HoverVisibilityController
		: MonoBehaviour
		, IPointerEnterHandler
		, IPointerExitHandler
	{
		#region editor properties
			[SerializeField]
			private List<GameObject> objectsToEnable = new List<GameObject>();

			[SerializeField]
			private List<GameObject> objectsToDisable = new List<GameObject>();
		#endregion

		#region fields
			private bool isOver;
			private InputManager input;
		#endregion
		
		#region unity messages
		private void Start() {
			this.input = InputManager.Find();
			setVisibilities();
		}

		private void Update() {
			if (isOver) {
				// Ends hover as soon as the cursor has no value, without waiting for a pointer
				// exit.
				if (!this.input.Cursor.HasValue) {
					this.isOver = false;
					setVisibilities();
				}
			}
		}
		#endregion

		#region interfaces
		public void OnPointerEnter(PointerEventData eventData) {
			// An enter with no cursor value is ignored, so hover does not begin.
			if (this.input.Cursor.HasValue) {
				this.isOver = true;
				setVisibilities();
			}
		}

		public void OnPointerExit(PointerEventData eventData) {
			this.isOver = false;
			setVisibilities();
		}
		#endregion


		private void setVisibilities() {
			foreach (var obj in this.objectsToEnable)
				obj.SetActive(this.isOver);

			foreach (var obj in this.objectsToDisable)
				obj.SetActive(!this.isOver);
		}

	}

}

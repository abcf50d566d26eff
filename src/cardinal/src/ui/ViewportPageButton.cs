/*
 * Pages a ViewportPaging along one axis and direction on click. Each frame it sets the button
 * interactable only while that move is possible.
 */
using solnerex.core;
using solnerex.core.viewport;

using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.ui {
	[RequireComponent(typeof(Button))]
	public class ViewportPageButton : MonoBehaviour {
		[SerializeField]
		private ViewportPaging paging = null;
		[SerializeField]
		private AxisXY axis = AxisXY.X;
		[SerializeField]
		private bool isIncrease = false;
		private Button button;

		void Awake() {
			button = GameObjectUtil.GetComponentOrThrow<Button>(gameObject);
			button.onClick.AddListener(onClick);
			// Before paging's Awake runs, CanPage reports false, and Update corrects it later.
			updateButton();
		}

		void onClick() {
			paging.Page(axis, isIncrease);
		}

		void Update() {
			updateButton();
		}

		void updateButton() {
			button.interactable = paging.CanPage(axis, isIncrease);
		}
	}
}

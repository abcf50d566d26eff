/*
 * Makes the required button run a ChangeScene command for the serialized destination when clicked;
 * the destination defaults to the main menu.
 */
using solnerex.core.commands;
using UnityEngine.UI;
using UnityEngine;

namespace cardinal.src.ui {
	[RequireComponent(typeof(Button))]
	class SimpleSceneChangeButton : MonoBehaviour {
		[SerializeField] SceneName destination;

		public SimpleSceneChangeButton() {
			this.destination = SceneName.MainMenu;
		}
			
		void OnEnable() {
			var button = GetComponent<Button>();
			// The listener is added on enable and removed on disable, so repeated enabling never
			// adds it twice.
			button.onClick.AddListener(OnClick);
		}

		void OnDisable() {
			var button = GetComponent<Button>();
			button.onClick.RemoveListener(OnClick);
		}

		void OnClick() {
			CommandUtil.Execute(new ChangeScene(destination));
		}
	}
}

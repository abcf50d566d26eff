/*
 * Runs a ChangeScene command to the configured scene when the sibling FourStateButton is clicked,
 * then disables the button.
 */
using UnityEngine;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.events;
using solnerex.core.input.ui.button.FourState;
using solnerex.core.input.ui.button.events;

[RequireComponent(typeof(FourStateButton))]
public class SceneLoadUIButton : MonoBehaviour {
	[SerializeField] private cardinal.SceneName scene = cardinal.SceneName.Adventure;

	private ChangeScene transition;
	private FourStateButton button;

	private void Start() {
		this.button = this.GetComponent<FourStateButton>();
		if(button == null) {
			throw new System.InvalidOperationException("FourStateButton required for SceneLoadUIButton.");
		}
		this.button.AddListener<ButtonClickedEvent>(this.handleClick);
	}

	private void handleClick() {
		// A new transition starts only when none exists or the last one has completed. Repeated
		// clicks during a load therefore do not queue a second scene change.
		if(this.transition == null || this.transition.Completed) {
			this.transition = new ChangeScene(this.scene);
			Finder.FindOrThrow<CommandExecutor>().Execute(this.transition);
		}
		this.button.ButtonEnabled = false;
	}
}

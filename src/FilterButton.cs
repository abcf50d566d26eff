using System.Collections;

using solnerex.core;
using solnerex.core.commands;
using solnerex.core.events;
using solnerex.core.input;
using solnerex.core.input.click;

using hydra.deckeditor;
using hydra.deckeditor.commands;
using hydra.deckeditor.data;
using UnityEngine;




[RequireComponent(typeof(BoxCollider))]
/// <summary>
/// For the button that will toggle a filter on a deck.
/// It's a little weird because it's actually generic, based on the 'value' it represents as well as the filter itself.
/// Hence why there are sub-classes
/// NOTE: requires collider.
/// </summary>
public abstract class FilterButton<T, V> : VersionedSubscriber<T> where T : EnumFilter<V> where V : struct {
	[SerializeField] protected V ButtonValue;
	private bool busy;

	private CommandExecutor executor;

	[SerializeField] protected string filterOffSound = "Db_filteroff";
	[SerializeField] protected string filterOnSound = "Db_filteron";


	protected override void start() {
		transform.AddListener<ClickedEvent>(onClicked);
	}

	protected override void onDestroy() {
		transform.RemoveListener<ClickedEvent>(onClicked);
	}

	/// <summary>
	/// The busy flag drops clicks while a toggle is still executing, so one toggle runs at a time.
	/// </summary>
	private void onClicked(ClickedEvent click) {
		if(click.IsPrimaryPress() && !busy) {
			onClick();
		}
	}

	protected virtual void onClick() {
		StartCoroutine(requestToggle());
	}

	protected IEnumerator requestToggle() {
		busy = true;
		// Selection is sampled before the command so a sound plays only if the toggle actually
		// changed it.
		bool selected = buttonIsSelected();

		if(executor == null) {
			executor = Finder.FindOrThrow<CommandExecutor>();
		}

		yield return executor.Execute(new ToggleEnumFilter<V>(Model, ButtonValue));
		if(buttonIsSelected() != selected) {
			// If the button was selected before, the toggle turned it off, so the off sound plays.
			string sound = (selected) ? filterOffSound : filterOnSound;
			AudioController.Play(sound);
		}

		busy = false;
	}

	private bool buttonIsSelected() {
		return Model.IsSelected(ButtonValue);
	}

}

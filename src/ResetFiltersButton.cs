/*
 * Clears all filters when its FourStateButton is clicked. The click starts a coroutine that runs a
 * ResetFilters command on the subscribed data. The off sound plays only if the command reports
 * that some filter changed.
 */
using System.Collections;
using cardinal.src.cardsScreen.data;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.events;
using solnerex.core.input.ui.button;
using solnerex.core.input.ui.button.FourState;
using solnerex.core.input.ui.button.events;
using hydra.deckeditor;
using hydra.deckeditor.commands;
using UnityEngine;

/// <summary>
/// For the button that clears all of the filters. Synchronous.
/// </summary>
public class ResetFiltersButton : Subscriber
{

	private FourStateButton button;
	/// <summary>
	/// Set for the whole coroutine, so a second click cannot start another reset until the first
	/// command has finished.
	/// </summary>
	private bool busy;

	private CommandExecutor executor;

	[SerializeField]
	private string filterOffSound = "Db_filteroff";


	void Awake() {
		button = GetComponent<FourStateButton>();
		button.AddListener<ButtonClickedEvent>(onButtonClicked);
	}

	protected virtual void onButtonClicked() {
		if(!busy) {
			StartCoroutine(requestReset());
		}
	}

	protected IEnumerator requestReset() {
		busy = true;
		if(executor == null) {
			executor = Finder.FindOrThrow<CommandExecutor>();
		}

		ResetFilters reset = new ResetFilters(data);
		yield return executor.Execute(reset);
		if(reset.FiltersChanged) {
			AudioController.Play(filterOffSound);
		}
		busy = false;
	}







}

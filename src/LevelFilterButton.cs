/*
 * Toggle button for the level-up filter. A primary click runs ToggleLevelUpFilter through the
 * CommandExecutor in a coroutine, and clicks are ignored while one is pending. The on or off sound
 * plays only if Activated actually changed. dirtyUpdate mirrors Activated onto the selected
 * visual.
 */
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

/// <summary>
/// level up filter button
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class LevelFilterButton :  VersionedSubscriber<LevelUpFilter>
{

	[SerializeField] private Transform selected;
	[SerializeField] private Transform unselected;
	[SerializeField] private Transform disabled;

	private bool busy;

	private CommandExecutor executor;

	[SerializeField] protected string filterOffSound = "Db_filteroff";
	[SerializeField] protected string filterOnSound = "Db_filteron";
	
	/// <summary>
	/// The click listener is added here and removed in onDestroy. Initially only the unselected
	/// visual is shown.
	/// </summary>
	void Awake() {
		transform.AddListener<ClickedEvent>(onClicked);
		unselected.gameObject.SetActive(true);
		selected.gameObject.SetActive(false);
		disabled.gameObject.SetActive(false);
	}
	
	protected override void onDestroy() {
		transform.RemoveListener<ClickedEvent>(onClicked);
	}
	
	protected override void dirtyUpdate()
	{
		selected.gameObject.SetActive(Model.Activated);
		disabled.gameObject.SetActive(false);
	}
	

	private void onClicked(ClickedEvent click) {
		if (click.IsPrimaryPress() && !busy)
		{
			onClick();
		}
	}

	protected virtual void onClick() {
		StartCoroutine(requestToggle());
	}

	protected IEnumerator requestToggle() {
		busy = true;
		// Captured before the command runs, so a command that leaves the filter unchanged plays no
		// sound.
		bool selected = Model.Activated;
		
		if(executor == null) {
			// Resolved on the first click and cached for later toggles.
			executor = Finder.FindOrThrow<CommandExecutor>();
		}

		yield return executor.Execute(new ToggleLevelUpFilter(Model));
		if(Model.Activated != selected) {
			string sound = (selected) ? filterOffSound : filterOnSound;
			AudioController.Play(sound);
		}

		busy = false;
	}
	
	
	
}

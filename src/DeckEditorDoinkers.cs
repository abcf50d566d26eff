/*
 * Shows and hides a set of doinker objects. The search and filter doinkers keep a remembered
 * active flag, so an object registered later through RegisterSearchDoinker or
 * RegisterFilterDoinker takes on the current state. The save and done doinkers are toggled
 * directly.
 */
using UnityEngine;

public class DeckEditorDoinkers : MonoBehaviour {

	[SerializeField] private GameObject saveDoinker;
	[SerializeField] private GameObject doneDoinker;
	[SerializeField] private GameObject searchDoinker;
	[SerializeField] private GameObject filterDoinker;

	private bool searchDoinkerActive;
	private bool filterDoinkerActive;

	/// <summary>
	/// Starts with every doinker hidden, however they were saved in the scene.
	/// </summary>
	void Awake() {
		HideDoinkers();
	}

	public void ShowSaveDoinker() {
		updateDoinker(saveDoinker, true);
	}
	
	public void ShowDoneDoinker() {
		updateDoinker(doneDoinker, true);
	}

	public void HideDoneDoinker() {
		updateDoinker(doneDoinker, false);
	}
	
	public void ShowSearchDoinker() {
		searchDoinkerActive = true;
		updateDoinker(searchDoinker, searchDoinkerActive);
	}

	public void ShowFilterDoinker() {
		filterDoinkerActive = true;
		updateDoinker(filterDoinker, filterDoinkerActive);
	}
	
	/// <summary>
	/// Any doinker left unassigned or unregistered is skipped rather than causing an error.
	/// </summary>
	private void updateDoinker(GameObject doinker, bool active) {
		if(doinker != null) {
			doinker.SetActive(active);
		}
	}

	/// <summary>
	/// Also clears the remembered search and filter flags, so doinkers registered afterwards start
	/// hidden too.
	/// </summary>
	public void HideDoinkers() {
		searchDoinkerActive = false;
		filterDoinkerActive = false;
		updateDoinker(searchDoinker, searchDoinkerActive);
		updateDoinker(doneDoinker, false);
		updateDoinker(saveDoinker, false);
		updateDoinker(filterDoinker, filterDoinkerActive);
	}
	
	public void RegisterSearchDoinker(GameObject doinker) {
		searchDoinker = doinker;
		updateDoinker(searchDoinker, searchDoinkerActive);
	}

	public void RegisterFilterDoinker(GameObject doinker) {
		filterDoinker = doinker;
		updateDoinker(filterDoinker, filterDoinkerActive);
	}

}

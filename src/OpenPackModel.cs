/*
 * Holds the pack-opening screen's data: the unopened packs, the current opening state and a count
 * of finished openings. Setting CurrentState marks the data dirty and adds one to PacksOpened on
 * each set to Complete. TutorialCompleted also needs a save request passed in through
 * SetPrefSaveRequest. Version adds the packs' version to the base one, so a change to either gives
 * a new version.
 */
using System;
using cardinal.data;
using solnerex.core.collection;
using solnerex.core.data.composition;
using solnerex.core.settings.serverSettings;
using solnerex.core.settings.serverSettings.save;
using solnerex.core.settings.serverSettings.definitions;
using cardinal.preferences;

public class OpenPackModel : VersionedDataComponent
{
	#region Variables + Accessors + Initialization
	public readonly UnopenedPackData UnopenedPacks;
	public int PacksOpened { get; private set; }
	State currentState;

	// Prefs variables.
	SaveRequest request;
	bool requestSet = false;
	#endregion

	public enum State
	{
		Ready,
		OpenRequested,
		OpenFailed,
		Opening,
		Revealing,
		Complete,
		Clearing,
	}

	public OpenPackModel (ProductsProvider products, Collection collection)
	{
		this.UnopenedPacks = new UnopenedPackData(products, collection);
	}

	public State CurrentState
	{
		get
		{
			return this.currentState;
		}
		set
		{
			this.currentState = value;
			this.markDirty();

			if (this.currentState == State.Complete)
			{
				this.PacksOpened += 1;
			}
		}
	}

	public void SetPrefSaveRequest(SaveRequest request)
	{
		this.requestSet = true;
		this.request = request;
	}

	public bool TutorialCompleted
	{
		get
		{
			// requestSet is checked before request, so request is never read until
			// SetPrefSaveRequest has stored one.
			return this.PacksOpened >= 1 && this.requestSet && this.request.Completed;
		}
	}

	public override ulong Version
	{
		get
		{
			return base.Version + UnopenedPacks.Version;
		}
	}
}

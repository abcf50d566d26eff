/*
 * Deck avatar chosen from a list of valid deck art, where a user choice wins and otherwise a
 * random valid pick is kept. Whenever the list's version changes, a selectable avatar drops an
 * invalid choice and picks again at random if needed. Any change to either choice flags the deck
 * save as having unsaved changes and marks this component dirty. Step, Increment and Decrement
 * cycle through the list.
 */
using System;
using solnerex.core.archetypes;
using UnityEngine;
using hydra.deckeditor.data;

namespace cardinal.src.cardsScreen.data {
	public class SelectableDeckAvatar : DeckAvatar {
		private readonly ValidDeckArt avatars;
		private readonly DeckSave save;
		private bool shouldLogArchetypes = false;

		/// <summary> Will automatically update avatar to be a random valid avatar whenever it is requested </summary>	
		private ArchetypeComponent unsafeAutoPick;
		/// <summary> user can set avatar to any valid avatar in the list and this will persist </summary>
		private ArchetypeComponent unsafeUserSelected;
		private ulong cached;

		public SelectableDeckAvatar(ValidDeckArt avatars, DeckSave save, bool allowChange) : base(allowChange) {
			this.avatars = avatars;
			this.save = save;
			this.logArchetypes();
		}

		private void logArchetypes() {

			if (!this.shouldLogArchetypes) {
				// bail out early if we are not supposed to log
				return;
			}

			// Builds one message with the avatar count, followed by each avatar ID on its own
			// line.
			var succinctString = "List of deck avatar archetype IDs: (" + this.avatars.Avatars.Count + ")";
			foreach(var av in this.avatars.Avatars) {
				succinctString += Environment.NewLine + av.ArchetypeID.ToString();
			}
			Debug.Log(succinctString);
		}

		private ArchetypeComponent autoPick {
			get { return this.unsafeAutoPick; }
			set {
				// Assigning the same value does nothing, so the save is not flagged needlessly.
				if (this.unsafeAutoPick != value) {
					this.unsafeAutoPick = value;
					this.save.UnsavedChanges = true;
					this.markDirty();
				}
			}
		}

		private ArchetypeComponent userSelected {
			get { return this.unsafeUserSelected; }
			set {
				if (this.unsafeUserSelected != value) {
					this.unsafeUserSelected = value;
					this.save.UnsavedChanges = true;
					this.markDirty();
				}
			}
		}

		public override ArchetypeComponent Avatar {
			get {
				this.updateAvatar();
				return this.userSelected ?? this.autoPick;
			}
		}
        
		public void SetAvatar(ArchetypeComponent value) {
			// When selectable, a value not in the list clears the user choice, so the automatic
			// pick shows instead; when not selectable, any value is accepted.
			if (this.Selectable && value != null && !this.avatars.Contains(value)) {
				value = null;
			}
			this.userSelected = value;
		}

		public void Increment() {
			this.Step(true);
		}

		public void Decrement() {
			this.Step(false);
		}

		public void Step(bool isIncrement) {
			if (this.Avatar != null) {
				int i = this.avatars.Avatars.IndexOf(this.Avatar);
				// An avatar not in the list restarts at index 0. Otherwise the index wraps: with 3
				// avatars, decrementing from 0 gives -1 + 3 = 2, and incrementing from 2 gives 3 %
				// 3 = 0.
				if (i < 0) {
					i = 0;
				} else {
					i += isIncrement ? 1 : -1;
					if (i < 0) {
						i += this.avatars.Count;
					} else {
						i %= this.avatars.Count;
					}
				}
                
				this.SetAvatar(this.avatars.Avatars[i]);
			}
		}

		private void updateAvatar()
		{
			if (this.cached != this.avatars.Version)
			{
				this.cached = this.avatars.Version;
	            
				// Non-selectable avatars are never auto-picked or pruned here; they change only
				// through SetAvatar.
				if (this.Selectable)
				{				
					if (this.avatars.Avatars.Count == 0)
					{
						this.autoPick = null;
						this.userSelected = null;
					}
					else
					{
						if (this.userSelected != null && !this.avatars.Contains(this.userSelected))
						{
							this.userSelected = null;
						}
		                
						if (this.userSelected == null)
						{
							if (this.autoPick == null || !this.avatars.Contains(this.autoPick))
							{
								this.autoPick = this.avatars.Avatars[UnityEngine.Random.Range(0, this.avatars.Avatars.Count)];
							}
						}
					}
				}
			}
		}

		public override ulong Version
		{
			get
			{
				this.updateAvatar();
				return base.Version;
			}
		}

		public override string ToString() {
			var retVal = base.ToString();
			retVal += " (" + this.avatars.Avatars.Count + " items): Selected = " + this.Avatar.ArchetypeID;
			return retVal;
		}
	}
}

/*
 * Resolves the race of the account's active character: it finds that character among the player
 * characters, looks up its selected avatar in Archetypes and reads the avatar's PlayerRace
 * attribute. The lookup runs lazily from PlayerRace, only when no character is cached or the
 * cached character's StoryID differs from the active ID; otherwise the stored race is returned.
 * Version sums the base version and both attribute versions.
 */
using System;

using solnerex.core;
using solnerex.core.account;
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.ids;
using solnerex.core.progression;
using solnerex.u5bundles.bundles;

using hydra.attributes;
using hydra.enums;


using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.account
{
    public class AccountRaceData : VersionedDataComponent
    {
        private Archetypes archetypes;
        private ArchetypeComponent avatarArchetype;
        private PlayerCharacter currentActivePlayerCharacter;

        /// <summary>
        /// Stays Invalid until a lookup succeeds; a failed avatar lookup keeps the previous race.
        /// </summary>
        private Races playerRace = Races.Invalid;

        public readonly ReadOnlyAttribute<PlayerCharacter[]> playerCharacters;
        public readonly ReadOnlyAttribute<ScenarioID> activeCharacterID;

        public AccountRaceData(ReadOnlyAttribute<PlayerCharacter[]> playerCharacters, ReadOnlyAttribute<ScenarioID> activeCharacter)
        {
            this.playerCharacters = playerCharacters;
            this.activeCharacterID = activeCharacter;
        }

        public override ulong Version
        {
            get
            {
                var version = base.Version;
                version += this.playerCharacters.Version;
                version += this.activeCharacterID.Version;
                return version;
            }
        }

        private void setCurrentCharacterRaceData()
        {
            if(this.archetypes == null)
            {
                // Searched for once and then cached for later lookups.
                Finder.TryFind(out this.archetypes);
            }

			if (this.playerCharacters.Value != null)
			{
				var characters = this.playerCharacters.Value;
				
				foreach (var character in characters)
				{
					if (character.StoryID == this.activeCharacterID.Value)
					{
						this.currentActivePlayerCharacter = character;
						break;
					}
				}

				if (this.currentActivePlayerCharacter == null)
				{
					// Leaves the race unchanged when no character has matched the active ID.
					return;
				}

				if(this.archetypes.All.TryGetValue(currentActivePlayerCharacter.selectedAvatar, out avatarArchetype))
                {
                    this.playerRace = avatarArchetype.GetAttribute(HydraAttributes.PlayerRace).Value.Value;
                } else
                {
                    Debug.LogError("Currently selected avatar was not found in archetypes, likely you need to select a new valid one in Profile!");
                }
			}
        }

        public Races PlayerRace
        {
            get
            {
                // A changed characters array alone, such as a newly selected avatar, does not
                // trigger a new lookup.
                if((this.currentActivePlayerCharacter == null) || (this.currentActivePlayerCharacter.StoryID != this.activeCharacterID.Value))
                {
                    this.setCurrentCharacterRaceData();
                }
                return this.playerRace;
            }
        }
	}
}

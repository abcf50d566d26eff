/*
 * Derives the active character's level and experience from the account's player characters and
 * active character ID. The level is found by walking LevelToExperienceMap, filled by
 * ExperienceToLevelUtil, and is cached. It is recomputed only when the active ID no longer matches
 * the cached character, the characters attribute version changes, or that character's experience
 * changes. The constructor resolves eagerly when both attributes have values; otherwise Level
 * resolves lazily. Version sums the base version and both attribute versions.
 */
using System;
using System.Collections.Generic;

using cardinal.src.util;

using solnerex.core;
using solnerex.core.account;
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.ids;
using solnerex.core.progression;

using UnityEngine;
using UnityEngine.UI;



namespace cardinal.src.account
{
    public class AccountLevelData : VersionedDataComponent 
    {
        public readonly Dictionary<int, int> LevelToExperienceMap = new Dictionary<int, int>();

        public readonly ReadOnlyAttribute<PlayerCharacter[]> playerCharacters;
        public readonly ReadOnlyAttribute<ScenarioID> activeCharacterID;

        private PlayerCharacter currentActivePlayerCharacter;

        private int level;
        /// <summary>
        /// -1 means no experience is cached, which forces a level recompute on the next update.
        /// </summary>
        private int cachedExperienceAmount = -1;
        /// <summary>
        /// A mismatch with the attribute's version triggers a new character lookup.
        /// </summary>
        private ulong cachedPlayerCharactersVersion;
        private int experience;

        public AccountLevelData(ReadOnlyAttribute<PlayerCharacter[]> playerCharacters, ReadOnlyAttribute<ScenarioID> activeCharacter)
        {
            ExperienceToLevelUtil.SetupLevelToExperienceMap(LevelToExperienceMap);
            
            this.playerCharacters = playerCharacters;
            this.activeCharacterID = activeCharacter;
            
            if ((playerCharacters.Value != null) && (activeCharacter.Value != null))
            {
                this.setCurrentActivePlayerCharacter();
                this.updateCurrentLevelIfNeeded();
            }
        }

        public override ulong Version
        {
            get
            {
                var version = base.Version;
                version += this.activeCharacterID.Version;
                version += this.playerCharacters.Version;
                return version;
            }
        }
        
        public int Level
        {
            get
            {
                if((this.currentActivePlayerCharacter == null) && (this.playerCharacters.Value != null) && (this.activeCharacterID.Value != null))
                {
                    this.setCurrentActivePlayerCharacter();
                }
                
                this.updateCurrentLevelIfNeeded();
                return this.level;
            }
        }

        public bool IsMaxLevel
        {
            get
            {
                // Level is clamped to at most 50, so this holds exactly when Level is 50.
                return Level >= 50;
            }
        }

        public int Experience
        {
            get
            {
                // Before a character is resolved this returns the last stored value, 0 initially;
                // only Level performs the first lookup.
                if(this.currentActivePlayerCharacter != null)
                {
                    this.updateCurrentLevelIfNeeded();
                    // Checked again because the update may reselect and find no matching
                    // character.
                    if(this.currentActivePlayerCharacter != null)
                    {
                        this.experience = this.currentActivePlayerCharacter.Experience;
                    }
                }
                
                return this.experience;
            }
        }

        private void updateCurrentLevelIfNeeded()
        {
            // Reselect when the active ID points to a different character, or the characters array
            // changed version.
            if(((this.activeCharacterID.Value != null) && ((this.currentActivePlayerCharacter == null) || (this.currentActivePlayerCharacter.StoryID != this.activeCharacterID.Value))) ||
                ((this.playerCharacters.Value != null) && (this.playerCharacters.Version != this.cachedPlayerCharactersVersion)))
            {
                this.cachedPlayerCharactersVersion = this.playerCharacters.Version;
                this.setCurrentActivePlayerCharacter();
                // Forces the level recompute below even when the new character's experience equals
                // the old cached amount.
                this.cachedExperienceAmount = -1;
            }
            
            if((this.currentActivePlayerCharacter != null) && (this.cachedExperienceAmount != this.currentActivePlayerCharacter.Experience))
            {
                this.cachedExperienceAmount = this.currentActivePlayerCharacter.Experience;
                this.level = 0;
                // Level becomes the last key whose threshold the experience reaches, stopping at
                // the first higher threshold, so entries must enumerate in ascending order; e.g.
                // thresholds 1:0, 2:100, 3:250 with 180 experience give level 2.
                foreach(var keyValue in this.LevelToExperienceMap)
                {
                    if(this.currentActivePlayerCharacter.Experience < keyValue.Value)
                    {
                        break;
                    }
                    this.level = keyValue.Key;
                }
            }
            
            // Runs on every call, so with no character or experience below all thresholds the
            // level is still 1.
            this.level = Mathf.Clamp(this.level, 1, 50);
        }

        private void setCurrentActivePlayerCharacter()
        {
            // Cleared first so that when no StoryID matches, no stale character remains.
            currentActivePlayerCharacter = null;
            
            if(this.playerCharacters.Value != null)
            {
                foreach(var character in this.playerCharacters.Value)
                {
                    if(character.StoryID == this.activeCharacterID.Value)
                    {
                        this.currentActivePlayerCharacter = character;
                        break;
                    }
                }
            }
        }
    }
}

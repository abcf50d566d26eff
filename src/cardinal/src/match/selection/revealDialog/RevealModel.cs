using System;
using System.Collections.ObjectModel;
using System.Linq;
using cardinal.match.selection;
using solnerex.core;
using solnerex.core.localization;
using solnerex.core.match;
using hydra;
using hydra.match;
using UnityEngine;

namespace cardinal.src.match.selection.revealDialog
{
    /// <summary>
    /// Model of state to be shown for initial hands/decks and discards.
    /// </summary>
    public class RevealModel : VersionedModel
    {
        private readonly HintingModel hints;
        private readonly LocalizedString prompt;
        private readonly HydraEntities allEntities;
        private readonly SelectionButtonsModel buttons;
        private RevealState _state;
        private bool _hasPassButton;

        private ulong cachedPrompt;

        private readonly ReadOnlyCollection<EntityComponent> readonlyListEntities;
        private readonly VersionedList<EntityComponent> listEntities;
        private ulong cachedVersion;

        /// <summary>
        /// Creates a model to back a the reveal interaction.
        /// </summary>
        /// <param name="hints">Source for selectable EntityIDs</param>
        /// <param name="prompt">Source for state</param>
        /// <param name="entities">Lookup for EntityIDs</param>
        /// <param name="buttons">Source for interaction availability</param>
        /// <exception cref="System.ArgumentNullException">If any arguments are null</exception>
        public RevealModel(HintingModel hints, LocalizedString prompt, HydraEntities entities, SelectionButtonsModel buttons)
        {
            if (hints == null)
            {
                throw new ArgumentNullException("hints");
            }

            if (prompt == null)
            {
                throw new ArgumentNullException("prompt");
            }

            if (entities == null)
            {
                throw new ArgumentNullException("entities");
            }

            if (buttons == null)
            {
                throw new ArgumentNullException("buttons");
            }

            this.hints = hints;
            this.prompt = prompt;
            this.allEntities = entities;
            this.buttons = buttons;

            this.listEntities = new VersionedList<EntityComponent>();
            this.readonlyListEntities = new ReadOnlyCollection<EntityComponent>(this.listEntities);
        }

        /// <summary>
        /// The current state of the reveal interaction.
        /// </summary>
        public RevealState State
        {
            get
            {
                this.updateState();
                return this._state;
            }

            private set
            {
                if (this._state != value)
                {
                    this._state = value;
                    this.markDirty();
                }
            }
        }

        /// <summary>
        /// Indicates if a Pass button should exist.
        /// </summary>
        /// <remarks>
        /// For now, there's only a Pass button on the discard pile.
        /// </remarks>
        public bool HasPassButton
        {
            get
            {
                updateState();
                return this._hasPassButton;
            }

            private set
            {
                if (this._hasPassButton != value)
                {
                    this._hasPassButton = value;
                    this.markDirty();
                }
            }
        }

        /// <summary>
        /// Indicates if the pass button should be enabled.
        /// </summary>
        public bool AllowPass
        {
            get { return this.buttons.AllowPass; }
        }

        /// <summary>
        /// Indicates if the confirm button should be enabled.
        /// </summary>
        public bool AllowConfirm
        {
            get { return this.buttons.AllowConfirm; }
        }

        /// <summary>
        /// Moves the reveal to a minimized state.
        /// </summary>
        public void Minimize()
        {
            if (this.State == RevealState.Open)
            {
                this.State = RevealState.Minimized;
            }
            else
            {
                Debug.LogWarning("Can't RevealControl.Minimize() because State = " + this.State);
            }
        }

        /// <summary>
        /// Moves the reveal to an open state.
        /// </summary>
        public void Maximize()
        {
            if (this.State == RevealState.Minimized)
            {
                this.State = RevealState.Open;
            }
            else
            {
                Debug.LogWarning("Can't RevealControl.Maximize() because State = " + this.State);
            }
        }

        /// <summary>
        /// Recomputes state only when the prompt version moves; opening also captures whether pass
        /// is allowed at that moment.
        /// </summary>
        private void updateState()
        {
            if (cachedPrompt != prompt.Version)
            {
                cachedPrompt = prompt.Version;

                if (Prompts.IsCardSelectDialog(prompt))
                {
                    this.State = RevealState.Open;
                    this.HasPassButton = buttons.AllowPass;
                }
                else
                {
                    this.State = RevealState.Off;
                }
            }
        }

        /// <summary>
        /// Clearing and resetting cachedVersion when off forces a full rebuild when the dialog next
        /// opens.
        /// </summary>
        private void updateEntities()
        {
            updateState();

            if (State == RevealState.Off)
            {
                this.listEntities.Clear();
                cachedVersion = 0;
            }
            else
            {
                // Sum of both versions acts as the change key, for example 3 plus 7 gives 10;
                // different pairs with the same sum would not trigger a rebuild.
                ulong candidateVersion = this.hints.Version + this.allEntities.All.Version;
                if (cachedVersion != candidateVersion)
                {
                    cachedVersion = candidateVersion;

                    this.listEntities.Clear();
                    // Selectable ids missing from the entity lookup are logged and skipped, so the
                    // list can be shorter than the selectable set.
                    foreach (EntityID id in this.hints.Selectable)
                    {
                        EntityComponent found;
                        if (this.allEntities.All.TryGetValue(id, out found))
                        {
                            this.listEntities.Add(found);
                        }
                        else
                        {
                            Debug.LogErrorFormat(
                                "Could not find entity {0} for reveal selection.", id);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The selectable entities for reveal.
        /// </summary>
        public ReadOnlyCollection<EntityComponent> Entities
        {
            get
            {
                updateEntities();
                return this.readonlyListEntities;
            }
        }

        /// <summary>
        /// Unique value for this version of the model.
        /// </summary>
        public override ulong Version
        {
            get
            {
                // Brings state and entities up to date first so the version reflects the latest
                // prompt, hints and entities.
                this.updateState();
                this.updateEntities();
                return base.Version + this.listEntities.Version + this.buttons.Version;
            }
        }

        /// <summary>
        /// Indicates if the entities correspond to a discard pile.
        /// </summary>
        /// <returns>True if the entities correspond to a discard pile.</returns>
        public bool IsDiscard()
        {
            // An empty list never counts as a discard.
            return this.Entities.Count > 0 && this.Entities.All(entity => entity.Parent.IsDiscard());
        }

        /// <summary>
        /// Indicates if the entities correspond to a discard pile.
        /// </summary>
        /// <param name="pile">Pile to check for discards</param>
        /// <returns>True if the entities correspond to a discard pile.</returns>
        public bool IsDiscard(EntityComponent pile)
        {
            // True only when every entity shares the given pile as parent; null or empty gives
            // false.
            return pile != null && this.Entities.Count > 0 && this.Entities.All(entity => entity.Parent == pile);
        }
    }
}

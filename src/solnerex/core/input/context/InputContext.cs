/*
 * Input context holding the UI selectables a user may move between, a lookup from input ids to
 * UnityEvents, and a flag that suppresses global input. The constructor builds the id lookup from
 * InputAction entries and rejects a duplicate id. ExecuteInput fires the event registered for an
 * id. GetInitialSelection picks a starting selectable from a priority sequence and falls back to
 * the available set.
 */
namespace solnerex.core.input.context
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class InputContext : IInputActionExecutor
    {
        /// <summary>
        /// Each input id maps to one event; a second action for the same id makes the constructor
        /// throw.
        /// </summary>
        private readonly Dictionary<string, UnityEvent> inputActionLookup = new Dictionary<string, UnityEvent>();

        public readonly ICollection<Selectable> AvailableSelectables;
        public readonly bool SuppressGlobalInput;

        private readonly IEnumerable<Selectable> initialSelectionPriority;

        public InputContext(IEnumerable<Selectable> availableSelectables, IEnumerable<Selectable> initialSelectionPriority, IEnumerable<InputAction> inputActions, bool suppressGlobalInput = false)
        {
            // Copied into a new list so UpdateAvailableSelectables can clear and refill it without
            // touching the caller's sequence; the field is readonly but its contents change.
            this.AvailableSelectables = new List<Selectable>(availableSelectables);
            this.SuppressGlobalInput = suppressGlobalInput;
            // Kept as passed, not copied, so a lazy sequence is enumerated again on each
            // GetInitialSelection call.
            this.initialSelectionPriority = initialSelectionPriority;

            foreach (var inputAction in inputActions)
            {
                foreach (var inputId in inputAction.InputIds)
                {
                    addActionForInputId(inputId, inputAction.Action);
                }
            }
        }

        public void UpdateAvailableSelectables(IEnumerable<Selectable> availableSelectables)
        {
            this.AvailableSelectables.Clear();

            foreach (var selectable in availableSelectables)
            {
                this.AvailableSelectables.Add(selectable);
            }
        }

        public Selectable GetInitialSelection()
        {
            // Null entries are only logged; the search below skips them.
            if (this.initialSelectionPriority.Any(x => x == null))
            {
                Debug.LogError(string.Format("Serialized selectable missing."));   
            }

            // Only the first interactable priority entry is considered; if it lies outside
            // AvailableSelectables, later priority entries are not tried.
            Selectable firstSelectable = this.initialSelectionPriority.FirstOrDefault(
                selectable => selectable != null && selectable.interactable);

            if (firstSelectable != null && !this.AvailableSelectables.Contains(firstSelectable))
            {
                firstSelectable = null;

                if (Application.isEditor)
                {
                    Debug.LogWarning("InputContext.GetInitialSelection: Input context cannot have an initial selection outside of its available selection context!");
                }
            }

            // Example: with priority [A non-interactable, B interactable] and available [C
            // non-interactable, D interactable], B is picked, then rejected as unavailable, and D
            // is returned. The result is null when nothing qualifies.
            return firstSelectable ?? this.AvailableSelectables.FirstOrDefault(selectable => selectable.interactable);
        }

        public void ExecuteInput(string inputId)
        {
            UnityEvent action;

            // An id with no entry is ignored; an entry registered with a null event throws.
            if (this.inputActionLookup.TryGetValue(inputId, out action))
            {
                if (action != null)
                {
                    action.Invoke();
                }
                else
                {
                    throw new System.InvalidOperationException(string.Format("InputContext.ExecuteInput: Input action for input {0} has a null action.", inputId));
                }
            }
        }

        private void addActionForInputId(string inputId, UnityEvent action)
        {
            if (this.inputActionLookup.ContainsKey(inputId))
            {
                throw new System.InvalidOperationException(
                    string.Format(
                        "InputContext.Awake: Input context {0} contains more than one entry for input {1}."
                        , this
                        , inputId));
            }

            this.inputActionLookup.Add(inputId, action);
        }

        public static InputContext GetBlockingInputContext()
        {
            // Returns a new instance on each call, with no selectables or actions and
            // SuppressGlobalInput set.
            return new InputContext(Enumerable.Empty<Selectable>(), Enumerable.Empty<Selectable>(), Enumerable.Empty<InputAction>(), suppressGlobalInput: true);
        }
    }
}

/*
 * Each time the component is enabled, a fresh InputContext is built from the serialized
 * selectables, selection priority, actions and global-input flag, and pushed on the
 * InputContextManager beside the current EventSystem; disabling removes that same context object.
 */
namespace solnerex.core.input.context
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    /// <summary>
    /// While enabled, its context is pushed on the EventSystem's InputContextManager; disabling
    /// removes it again.
    /// </summary>
    public class CreateInputContext : MonoBehaviour
    {
        [SerializeField] private Selectable[] availableSelectables = new Selectable[0];
        [SerializeField] private Selectable[] initialSelectionPriority = new Selectable[0];
        [SerializeField] private InputAction[] inputActions = new InputAction[0];
        [SerializeField] private bool suppressGlobalInput = false;

        private InputContext context;

        /// <summary>
        /// Subclasses can override this to supply selectables found at run time. In this class it
        /// is read only in OnEnable, so a change takes effect on the next enable.
        /// </summary>
        protected virtual IEnumerable<Selectable> AvailableSelectables
        {
            get { return availableSelectables; }
        }

        protected virtual void OnEnable()
        {
            context = new InputContext(AvailableSelectables, initialSelectionPriority, inputActions, suppressGlobalInput);
            EventSystem.current.GetComponent<InputContextManager>().PushContext(context);
        }

        protected virtual void OnDisable()
        {
            EventSystem.current.GetComponent<InputContextManager>().RemoveContext(context);
        }
    }
}

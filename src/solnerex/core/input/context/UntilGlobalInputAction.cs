/*
 * A command that completes once a global input of the given id fires. It registers a temporary
 * InputAction whose listener sets a flag, yields a frame at a time until the flag is set, and then
 * unregisters the action.
 */
using System.Collections;
using solnerex.core.commands;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace solnerex.core.input.context
{
    /// <summary>
    /// Waits until the global input of the given id is executed on the current event system's
    /// dispatcher.
    /// </summary>
    public class UntilGlobalInputAction : Command
    {
        private readonly string inputId;

        public UntilGlobalInputAction(string inputId)
        {
            this.inputId = inputId;
        }

        protected override IEnumerator execute()
        {
            bool triggered = false;
            var action = new InputAction { InputId = inputId, Action = new UnityEvent() };
            action.Action.AddListener(() => triggered = true);
            var dispatcher = EventSystem.current.GetComponent<GlobalInputDispatcher>();
            dispatcher.RegisterInput(action);
            // The finally block also runs if the iterator is disposed before the input arrives, so
            // the temporary action is not left registered on the dispatcher.
            try
            {
                while (!triggered)
                {
                    yield return null;
                }
            }
            finally
            {
                dispatcher.UnregisterInput(action);
            }
        }
    }
}

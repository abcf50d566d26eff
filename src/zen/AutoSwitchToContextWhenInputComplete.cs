/*
 * Watches an InputField and moves input to another context when editing ends. OnEnable caches the
 * context manager and the field, then starts a repeating coroutine that waits for focus and then
 * waits while the field stays focused. It then switches only if editing was not cancelled and the
 * containing context is still enabled. The switch disables the containing context and enables the
 * first active context creator in the priority list.
 */
using solnerex.core.commands;
using solnerex.core.input.compositeModule;
using solnerex.core.input.context;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace zen {
    [RequireComponent(typeof(InputField))]
    public class AutoSwitchToContextWhenInputComplete : MonoBehaviour {
        [SerializeField] CreateInputContext containingContext = null;
        [SerializeField] CreateInputContext[] nextContextPriorityOrder = null;
   
        InputContextManager contextManager;
        InputField inputField;

        void OnEnable() {
            contextManager = EventSystem.current.GetComponentOrThrow<InputContextManager>();
            inputField = GetComponent<InputField>();

            StartCoroutine(HigherOrder.Repeat(() =>
                new Until(() => inputField.isFocused)
                    .Then(new While(() => inputField.isFocused))
                    .ThenEither(c => !inputField.wasCanceled && containingContext.enabled, switchToContext(), new Noop())
            ));
        }

        IEnumerator switchToContext() {
            // Switches only when the field belongs to the active context's selectables, so
            // finishing an edit in a field outside that context changes nothing.
            if (contextManager.ActiveContext != null && contextManager.ActiveContext.AvailableSelectables.Contains(inputField)) {
                containingContext.enabled = false;

                // The first creator whose GameObject is active in the hierarchy wins; if none is
                // active, the containing context stays disabled and no other context is enabled.
                var contextCreator = nextContextPriorityOrder.FirstOrDefault(c => c.gameObject.activeInHierarchy);

                if (contextCreator != null) {
                    var newContext = contextCreator.GetComponent<Selectable>();

                    // Selects the chosen creator's own Selectable, if it has one, before enabling
                    // that creator.
                    if (newContext != null)
                        EventSystem.current.SelectIfAllowed(newContext);

                    contextCreator.enabled = true;
                }
            }
            yield break;
        }
    }
}

/*
 * Keeps installed event responses and, when a trigger is signalled, runs the actions of each
 * response whose event the trigger matches, one command at a time in install order. Subclasses
 * turn an action into a Command. SignalTrigger returns an enumerator the caller must drive;
 * RunClientAction runs one action at once through CommandUtil.
 */
using solnerex.core.commands;
using solnerex.core.eventTriggers.clientActions;
using solnerex.core.eventTriggers.clientEvents;
using solnerex.core.eventTriggers.clientTriggers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace solnerex.core.eventTriggers
{
    public abstract class ClientEventResponder : MonoBehaviour
    {
        public bool Logging = false;

        /// <summary>
        /// The map and the list always hold the same responses: the map gives lookup by handle, and
        /// the list keeps install order for matching.
        /// </summary>
        private readonly Dictionary<ClientEventResponseID, ClientEventResponse> responseMap = new Dictionary<ClientEventResponseID, ClientEventResponse>();

        private readonly List<ClientEventResponse> responseList = new List<ClientEventResponse>();

        [Conditional("UNITY_EDITOR")]
        private void log(string s)
        {
            if (Logging)
                Debug.Log(s);
        }

        public void InstallResponse(ClientEventResponse cer)
        {
            // A duplicate handle is refused with a warning, so the response installed first stays.
            if (responseMap.ContainsKey(cer.Handle))
            {
                Debug.LogWarning("Response already exists: " + cer.Handle);
                return;
            }

            responseMap.Add(cer.Handle, cer);
            responseList.Add(cer);
        }

        public void UninstallResponse(ClientEventResponseID handle)
        {
            ClientEventResponse cer;
            // Unknown handles are ignored; List.Remove drops the same instance, since
            // ClientEventResponse keeps default equality.
            if (responseMap.TryGetValue(handle, out cer))
            {
                responseMap.Remove(handle);
                responseList.Remove(cer);
            }
        }

        public Command RunClientAction(ClientAction clientAction)
        {
            // Passes a null trigger, so the subclass must handle actions that no trigger caused.
            Command clientActionCommand = getClientActionCommand(null, clientAction);
            CommandUtil.Execute(clientActionCommand);
            return clientActionCommand;
        }

        public System.Collections.IEnumerator SignalTrigger(ClientTrigger trigger)
        {
            return signalTrigger(trigger);
        }

        protected abstract Command getClientActionCommand(ClientTrigger trigger, ClientAction clientAction);

        private System.Collections.IEnumerator signalTrigger(ClientTrigger trigger)
        {
            // Runs on the first MoveNext, not when SignalTrigger is called; matching first fills a
            // new list, so actions that install or uninstall responses while they resolve do not
            // change this signal's actions.
            List<ClientAction> triggeredActions = getTriggeredActions(trigger);
            System.Collections.IEnumerator iterator = resolveActions(trigger, triggeredActions);

            while(iterator.MoveNext())
            {
                yield return iterator.Current;
            }
        }

        private List<ClientAction> getTriggeredActions(ClientTrigger trigger)
        {
            List<ClientAction> triggeredActions = new List<ClientAction>();
            foreach (var response in responseList)
            {
                if (trigger.Matches(response.Event))
                {
                    triggeredActions.AddRange(response.Action);
                }
            }
            return triggeredActions;
        }

        private System.Collections.IEnumerator resolveActions(ClientTrigger trigger, List<ClientAction> actions)
        {
            foreach (var action in actions)
            {
                // Each command is built only when its turn comes and is drained before the next,
                // e.g. actions [A, B] yield all of A's steps, then B's.
                Command command = getClientActionCommand(trigger, action);
                while (command.MoveNext())
                {
                    yield return command.Current;
                }
            }
        }
    }
}

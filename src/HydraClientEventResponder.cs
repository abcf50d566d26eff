using solnerex.core.commands;
using solnerex.core.eventTriggers;
using solnerex.core.eventTriggers.clientActions;
using solnerex.core.eventTriggers.clientTriggers;
using UnityEngine;

/// <summary>
/// Lives on the match's GameObject beside its HydraMatchData, which RequireComponent keeps present.
/// </summary>
[RequireComponent(typeof(HydraMatchData))]
public class HydraClientEventResponder : ClientEventResponder
{
    private ClientActionFactory actionFactory;

    private void Start()
    {
        actionFactory = new ClientActionFactory();
    }

    /// <summary>
    /// Hands each trigger and action pair to the factory created in Start.
    /// </summary>
    protected override Command getClientActionCommand(ClientTrigger trigger, ClientAction clientAction)
    {
        return actionFactory.Create(trigger, clientAction);
    }
}

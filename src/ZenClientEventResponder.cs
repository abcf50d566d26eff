/*
 * Answers client triggers by handing each action to a ClientActionFactory. The factory is created
 * in Start, so getClientActionCommand finds a null field if it is called before Start runs.
 */
#region

using solnerex.core.commands;
using solnerex.core.eventTriggers;
using solnerex.core.eventTriggers.clientActions;
using solnerex.core.eventTriggers.clientTriggers;

#endregion

public class ZenClientEventResponder : ClientEventResponder
{
    ClientActionFactory actionFactory;

    public ZenClientEventResponder()
    {
    }

    void Start()
    {
        actionFactory = new ClientActionFactory();
    }

    protected override Command getClientActionCommand(ClientTrigger trigger, ClientAction clientAction)
    {
        return actionFactory.Create(trigger, clientAction);
    }
}

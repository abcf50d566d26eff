/*
 * Selection message that adds no fields beyond those of SelectionMessage.
 */
using core.data.JSON;
using solnerex.core.match.selection.messages;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class MulliganChoiceRequired : SelectionMessage
{
    //Intentionally left empty
}

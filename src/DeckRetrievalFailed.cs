/*
 * Network message event with no fields, so its type alone is the whole message.
 */
using core.data.JSON;

[SolnerexJsonMessage(false)]
public class DeckRetrievalFailed : NetworkMessageEvent
{
}

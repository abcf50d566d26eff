/*
 * Network message event with no fields of its own, serialized as a JSON message.
 */
using core.data.JSON;

[SolnerexJsonMessage(false)]
public class FirstLoginEverMessage : NetworkMessageEvent
{
}

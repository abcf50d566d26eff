/*
 * Network message event with no fields of its own, serialized as a JSON message.
 */
using JsonFx.Json;
using core.data.JSON;

[SolnerexJsonMessage(false)]
public class AllArchetypesChecksumMatch : NetworkMessageEvent
{
}

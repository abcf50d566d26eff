/*
 * Network message event with no fields, identified only by its type.
 */
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class RequestedUsername : NetworkMessageEvent
{

}

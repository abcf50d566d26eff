/*
 * Client action holding the ClientEventResponseID of a response, the same handle type
 * ClientEventResponder.UninstallResponse takes.
 */
using JsonFx.Json;

namespace solnerex.core.eventTriggers.clientActions
{
    public sealed class UninstallEventResponse : ClientAction
    {
        [JsonName("handle")]
        public readonly ClientEventResponseID Handle;

        public UninstallEventResponse(ClientEventResponseID handle)
        {
            Handle = handle;
        }
    }
}

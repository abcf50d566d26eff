/*
 * Incoming game message that adds no fields of its own to GameMessage.
 */
using core.data.JSON;

using JsonFx.Json;
using JsonFx.Serialization;
using JsonFx.Serialization.Resolvers;

namespace solnerex.core.match.messages.incoming
{
    [SolnerexJsonMessage(false)]
    public class PlayerStillInGame : GameMessage
    {
    }
}

using core.data.JSON;
using JsonFx.Json;

namespace cardinal.src.profile.messages.incoming
{
    /// <summary>
    /// Incoming when the server has taken the avatar sent with SelectAvatar.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class AvatarSelected : NetworkMessageEvent
    {
    }
}

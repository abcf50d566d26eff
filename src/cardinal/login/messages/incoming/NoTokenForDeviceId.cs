using core.data.JSON;
using JsonFx.Json;

namespace cardinal.login.messages.incoming
{
    ///<summary>Incoming when there was an error with an request to unauthenticate a device</summary>
    [SolnerexJsonMessage(false)]
    public class NoTokenForDeviceID : NetworkMessageEvent
    {
    }
}

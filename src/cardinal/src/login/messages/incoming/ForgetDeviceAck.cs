using core.data.JSON;
using JsonFx.Json;
using cardinal.src.login.messages.incoming;

namespace cardinal.src.login.messages.incoming
{
    ///<summary>Incoming when a device is successfully forgotten.</summary>
    [SolnerexJsonMessage(false)]
    public class ForgetDeviceAck : NetworkMessageEvent
    {
    }
}

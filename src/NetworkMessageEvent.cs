/*
 * Abstract base for network messages. MessageName is worked out from the runtime type on each
 * read, and ToString prints the type's short name.
 */
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public abstract class NetworkMessageEvent : SOLNEREXEvent
{
    public string MessageName
    {
        get { return MessageUtil.MessageNameFromType(GetType()); }
    }

    public override string ToString()
    {
        return string.Format("{0}", GetType().Name);
    }
}

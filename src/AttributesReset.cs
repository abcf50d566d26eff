/*
 * Game message naming one entity by its EntityID; ToString prints that ID after a bracketed type
 * label.
 */
using JsonFx.Json;

using solnerex.core.account;
using core.data.JSON;
using solnerex.core.match;

[SolnerexJsonMessage(false)]
public class AttributesReset : GameMessage
{
	[JsonName("entityID")]
	public EntityID EntityID;

	public override string ToString()
    {
        return string.Format("[AttributesReset] EntityID: {0}", this.EntityID);
    }
}

/*
 * Responses sent back for a selection, either a list of entity IDs or an integer amount. Each
 * serializes itself by default, carries a fixed name label, and compares by value.
 */
using System.Linq;
using System.Collections.Generic;
using JsonFx.Json;
using solnerex.core.match;

public abstract class TargetResponse
{
    protected TargetResponse() {}

    /// <summary>
    /// The response as it is written into an outgoing message: by default itself, its JsonName
    /// fields.
    /// </summary>
    public virtual object ToJSON()
    {
        return this;
    }
}

public class EntityListTargetResponse : TargetResponse
{
    [JsonName("entityList")] public EntityID[] EntityList;
    /// <summary>
    /// A fixed type label written into the JSON alongside entityList.
    /// </summary>
    [JsonName("name")] public string name = "EntityListTargetResponse";
  
    protected EntityListTargetResponse()
    {
        EntityList = new EntityID[0];
    }

    public EntityListTargetResponse(IEnumerable<EntityID> EntityIDs)
    {
        // A null sequence becomes an empty array, so EntityList is never null after either
        // constructor.
        EntityList = EntityIDs == null ? new EntityID[0] : EntityIDs.ToArray();
    }

    public override bool Equals(object obj)
    {
        bool result = false;
        if (obj is EntityListTargetResponse)
        {
            EntityListTargetResponse other = (EntityListTargetResponse)obj;
            // Equality is decided only by HasSameContents over the two lists; the name field is
            // not compared.
            result = CollectionUtil.HasSameContents(EntityList, other.EntityList);
        }
        return result;
    }

    public override int GetHashCode()
    {
        // XORs the hash of each distinct ID, so order and repeats do not matter: [a, b, a] and [b,
        // a] give the same hash, and an empty list gives 0.
        return EntityList.Distinct().Aggregate(0, (hash, id) => hash ^ EqualityComparer<EntityID>.Default.GetHashCode(id));
    }
}

public class IntTargetResponse : TargetResponse
{
    [JsonName("amount")] public int Amount;
    [JsonName("name")] public string name = "IntTargetResponse";
    
    protected IntTargetResponse() {}
    public IntTargetResponse(int a)
    {
        Amount = a;
    }

    public override bool Equals(object obj)
    {
        bool result = false;
        if (obj is IntTargetResponse)
        {
            IntTargetResponse other = (IntTargetResponse)obj;
            result = Amount.Equals(other.Amount);
        }
        return result;
    }

    public override int GetHashCode()
    {
        // Only Amount counts for equality and hashing, so two responses with the same amount
        // match.
        return Amount.GetHashCode();
    }
}

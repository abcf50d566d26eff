/*
 * JSON-mapped record for one owned collection item: its item, owner and archetype IDs, nullable
 * lock and invoice Guids, a creation number, a tradability flag, a name and read-only attributes.
 */
namespace solnerex.core.collection {
public class Item
{
	[JsonFx.Json.JsonName("itemID")]
	public solnerex.core.commerce.ItemID ItemID;
	[JsonFx.Json.JsonName("ownerID")]
	public solnerex.core.account.AccountID OwnerID;
	[JsonFx.Json.JsonName("archetypeID")]
	public solnerex.core.archetypes.ArchetypeID ArchetypeID;
	[JsonFx.Json.JsonName("lockID")]
	public System.Nullable<System.Guid> LockID;
	[JsonFx.Json.JsonName("created")]
	public long Created;
	[JsonFx.Json.JsonName("isTradable")]
	public bool IsTradable;
	[JsonFx.Json.JsonName("name")]
	public string Name;
	[JsonFx.Json.JsonName("invoiceID")]
	public System.Nullable<System.Guid> InvoiceID;
	[JsonFx.Json.JsonName("attributes")]
	public solnerex.core.attributes.ReadOnlyAttributes Attributes;
}
}

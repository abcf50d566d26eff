/*
 * JSON record of a lot: two item arrays, offer and counterOffer, each item giving item, owner and
 * archetype GUIDs, a float created stamp and a tradable flag; then who offered and who accepted,
 * by GUID and username, an integer price, a long acceptance time, a privacy flag and per-GUID
 * integer card prices.
 */
using System;

using JsonFx.Json;
using solnerex.core.account;

public class LotHistory
{
	public class HistoryOfferItem
	{
		[JsonName("itemID")]
		public Guid ItemID;

		[JsonName("ownerID")]
		public Guid OwnerID;

		[JsonName("archetypeID")]
		public Guid ArchetypeID;

		[JsonName("created")]
		public float CreatedTimeStamp;
			
	    [JsonName("isTradable")]
       	public bool IsTradable;
	}

	[JsonName("id")]
	public Guid ID;

	[JsonName("offer")]
	public HistoryOfferItem[] Offer;

	[JsonName("counterOffer")]
	public HistoryOfferItem[] CounterOffer;

	[JsonName("offeredBy")]
	public Guid OfferedBy;

	[JsonName("acceptedBy")]
	public Guid AcceptedBy;

	[JsonName("offeredByUsername")]
    public string OfferedByUsername;

	[JsonName("acceptedByUsername")]
    public string AcceptedByUsername;

	[JsonName("price")]
	public int Price;

	[JsonName("acceptedDttm")]
	public long AcceptedDttm;

    [JsonName("isPrivate")]
    public bool IsPrivate;

    [JsonName("cardPrice")]
    public GuidDictionary<int> CardPrice;
}

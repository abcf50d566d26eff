/*
 * Hands the singles buy and sell prices to scene code by passing every price query, the version
 * and the load request on to one ISinglesSource. SetSource has to run before any of those calls,
 * because each one goes straight to the source field.
 */
using System;
using System.Collections.Generic;
using solnerex.core.archetypes;
using solnerex.core.data.async;
using UnityEngine;

namespace solnerex.core.commerce.singles {
/// <summary>
/// Scene access point to the singles prices. The source can be set only once.
/// </summary>
public sealed class SinglesProvider : MonoBehaviour, IAsyncData, IVersionedModel
{
	private ISinglesSource source;

	public void SetSource(ISinglesSource source)
	{
		if(source == null)
			throw new ArgumentNullException("source");
		// A second SetSource throws even when given the same source, so the component keeps one
		// source for good.
		if(this.source != null)
			throw new InvalidOperationException("Source is already set");

		this.source = source;
	}

	/// <summary>
	/// Reads false before SetSource instead of throwing, so callers can poll it while they wait.
	/// </summary>
	public bool Initialized { get { return source != null && source.Initialized; } }

	public IEnumerable<PriceInfo> GetBuyPrices(ArchetypeID id, uint count) { return source.GetBuyPrices(id, count); }

	public IEnumerable<PriceInfo> GetSellPrices(ArchetypeID id, uint count) { return source.GetSellPrices(id, count); }

	public int GetDefaultBuyPrice(ArchetypeID id) { return source.GetDefaultBuyPrice(id); }

	public int GetDefaultSellPrice(ArchetypeID id) { return source.GetDefaultSellPrice(id); }

	public ulong Version { get { return source.Version; } }

	void IAsyncData.Request() { source.Request(); }
}
}

/*
 * Flag categories in which None is bit 1, Packs is 2 and Tickets is 4.
 */
using System;

namespace cardinal.store
{
	[Flags]
	public enum StoreCategory
	{
		None = 1 << 0,
		Packs = 1 << 1,
		Tickets = 1 << 2
	}
}

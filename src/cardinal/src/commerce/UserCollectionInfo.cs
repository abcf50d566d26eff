/*
 * Counts the packs the player owns, lazily. OwnedPacks recomputes the count only when the
 * collection's version differs from the last one seen. It sums the totals of collection entries
 * whose archetype carries product data of type Packs.
 */
using UnityEngine;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.collection;
using solnerex.core.data.composition;
using hydra.enums;

namespace cardinal.src.commerce
{
	public class UserCollectionInfo : MonoBehaviour
	{
		private Collection collection;
		private Archetypes archetypes;
		private ulong version;
		private int ownedPacks;
		
		/// <summary>
		/// Start must run before OwnedPacks is read, because assertVersion and collectionDirty use
		/// these lookups.
		/// </summary>
		private void Start()
		{
			collection = Collection.Find();
			archetypes = Archetypes.Find();
		}

		public int OwnedPacks
		{
			get
			{
				assertVersion();

				return ownedPacks;
			}
		}

		private void assertVersion()
		{
			if(collection.Version != version)
			{
				version = collection.Version;
				collectionDirty();
			}
		}

		private void collectionDirty()
		{
			ownedPacks = 0;
			foreach(var pair in collection.CardCounts)
			{
				ArchetypeComponent archetype;
				// Entries with no known archetype, or with no pack product data, add nothing to
				// the count.
				if(archetypes.All.TryGetValue(pair.Key, out archetype))
				{
					HydraProductData productData;
					if(archetype.TryGetOne<HydraProductData>(out productData) && productData.ProductType == ProductTypes.Packs)
					{
						ownedPacks += pair.Value.Total;
					}
				}
			}
		}

		public static UserCollectionInfo Find()
		{
			return Finder.FindOrThrow<UserCollectionInfo>();
		}
	}
}

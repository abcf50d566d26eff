/*
 * Keeps a map from each unopened pack archetype to how many of it the player owns, plus the total
 * across all packs, built from the products provider. The map is rebuilt lazily: each public
 * getter, Version included, first calls updatePacks. updatePacks rebuilds only when both sources
 * are initialized and one of their versions has changed. Version folds both source versions into
 * the model's own, so a change in either source shows up as a change here.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.data;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.collection;
using solnerex.core.commands;
using solnerex.core.data.@async;

public class UnopenedPackData : VersionedModel
{
    /// <summary>
    /// Keyed by pack archetype component; Dictionary.Add in updatePacks throws if two unopened
    /// packs yield the same component.
    /// </summary>
    private readonly Dictionary<ArchetypeComponent, int> unopenedPacks = new Dictionary<ArchetypeComponent, int>();

    private int totalCount = 0;
    private readonly Collection collection;
    private readonly ProductsProvider productsProvider;
    
    public UnopenedPackData(ProductsProvider products, Collection collection)
    {
        this.productsProvider = products;
        this.collection = collection;
        updatePacks();
    }

    /// <summary>
    /// Looks both sources up and executes LoadAsyncData on them. Until both report initialized, the
    /// map stays empty and the count stays zero.
    /// </summary>
    public UnopenedPackData()
    {
        unopenedPacks = new Dictionary<ArchetypeComponent, int>();
            
        totalCount = 0;
        Finder.FindOrThrow(out productsProvider);
        Finder.FindOrThrow(out collection);
        CommandUtil.Execute(new LoadAsyncData(productsProvider, collection));

        updatePacks();
    }

    public override ulong Version
    {
        get
        {
            updatePacks();
            // Summing the versions means a bump in either source raises this value. For example,
            // base 3, collection 10 and products 7 give 20; a products bump to 8 gives 21.
            return base.Version + cachedCollectionVersion + cachedProductsVersion;
        }
    }
        
    private ulong cachedProductsVersion;
    private ulong cachedCollectionVersion;
            
    public IEnumerable<ArchetypeComponent> UnopenedPacks
    {
        get
        {
            updatePacks();
            return unopenedPacks.Keys;
        }
    }

    public int AllUnopenedPacksCount
    {
        get
        {
            updatePacks();
            return totalCount;
        }
    }

    private void updatePacks()
    {
        if (collection.Initialized && productsProvider.Initialized)
        {
            // Both cached versions start at zero, so the first call after initialization rebuilds
            // unless both sources still report version zero.
            if (cachedCollectionVersion != collection.Version ||
                productsProvider.Version != cachedProductsVersion)
            {
                cachedCollectionVersion = collection.Version;
                cachedProductsVersion = productsProvider.Version;
                // The total and the map are reset before refilling, so counts are never added on
                // top of an earlier build.
                totalCount = 0;
                unopenedPacks.Clear();

                foreach (var pack in productsProvider.GetAllUnopenedPacks())
                {
                    int packCount = productsProvider.GetOwnedPackCount(pack).Count;
                    totalCount += packCount;
                    unopenedPacks.Add(pack.GetOne<ArchetypeComponent>(), packCount);
                }
            }
        }
    }
}

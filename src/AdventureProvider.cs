/*
 * Keeps one AdventureModel for each of Quest, Conquest and Chaos, all created in Awake, and lets
 * callers look them up by mode or by draft entry ID. Start builds a WargAdventureSource from this
 * component and the SessionProvider. IAsyncData.Request and ChaosAvailability both go through that
 * source, so they need Start to have run first. Changing the selected mode sets a dirty flag, and
 * Version folds that flag into its counter only when Version is next read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using cardinal.adventure;
using cardinal.src.adventure;
using solnerex.core;
using solnerex.core.data.async;
using solnerex.core.draft;
using solnerex.core.session;


// Holding class for current values of warg's adventure modes.
//
public class AdventureProvider : MonoBehaviour, IAsyncData, IVersionedModel
{
    /// <summary>
    /// These three are assigned in Awake. Until then they are null, so lookups made earlier return
    /// null models or throw.
    /// </summary>
    public cardinal.adventure.AdventureModel Quest { get; private set; }
    public cardinal.adventure.AdventureModel Conquest { get; private set; }
    public cardinal.adventure.AdventureModel Chaos { get; private set; }

    public ChaosArenaAvailablility ChaosAvailability
    {
        // Reads through source, which is only assigned in Start.
        get { return source.ChaosAvailability; }
    }

    public cardinal.adventure.AdventureModel this[AdventureModes key]
    {
        get
        {
            cardinal.adventure.AdventureModel model;
            // This indexer throws where TryGet would return false. Any mode value outside the
            // three handled cases raises KeyNotFoundException.
            if (false == TryGet(key, out model))
            {
                throw new KeyNotFoundException();
            }

            return model;
        }
    }

    public bool TryGet(AdventureModes key, out cardinal.adventure.AdventureModel model)
    {
        switch (key)
        {
            case AdventureModes.Quest:
                model = Quest;
                return true;

            case AdventureModes.Conquest:
                model = Conquest;
                return true;

            case AdventureModes.Chaos:
                model = Chaos;
                return true;

            default:
                model = null;
                return false;
        }
    }

    public cardinal.adventure.AdventureModel this[DraftEntryID key]
    {
        get
        {
            cardinal.adventure.AdventureModel model;
            if (false == TryGet(key, out model))
            {
                throw new KeyNotFoundException();
            }

            return model;
        }
    }

    public bool TryGet(DraftEntryID key, out cardinal.adventure.AdventureModel model)
    {
        if (key == null)
        {
            throw new System.ArgumentNullException("key");
        }

        // Models are checked in the order Quest, Conquest, Chaos, and the first match wins. A
        // model that is not yet initialized is skipped even if its DraftEntryID matches the key.
        if (Quest.Initialized && key == Quest.DraftEntryID)
        {
            model = Quest;
            return true;
        }
        else if (Conquest.Initialized && key == Conquest.DraftEntryID)
        {
            model = Conquest;
            return true;
        }
        else if (Chaos.Initialized && key == Chaos.DraftEntryID)
        {
            model = Chaos;
            return true;
        }
        else
        {
            model = null;
            return false;
        }
    }


    void Awake()
    {
        Quest = new cardinal.adventure.AdventureModel(AdventureModes.Quest);
        Conquest = new cardinal.adventure.AdventureModel(AdventureModes.Conquest);
        Chaos = new cardinal.adventure.AdventureModel(AdventureModes.Chaos);
    }

    private AdventureModes? _SelectedMode;
    public AdventureModes? SelectedMode
    {
        get
        {
            return _SelectedMode;
        }
        set
        {
            // Only a real change marks the model dirty. Assigning the current mode again leaves
            // Version untouched.
            if (_SelectedMode != value)
            {
                _SelectedMode = value;
                markDirty();
            }
        }
    }

    public cardinal.adventure.AdventureModel SelectedAdventure
    {
        // Returns null when no mode is selected. Otherwise it uses the throwing indexer.
        get { return SelectedMode != null ? this[SelectedMode.Value] : null; }
    }

    public void Clear()
    {
        // Only Quest and Conquest are cleared here. Chaos keeps its data.
        Quest.Clear();
        Conquest.Clear();
    }

    public bool Initialized
    {
        // ChaosAvailability comes from source, so this property also needs Start to have run.
        get { return Quest.Initialized && Conquest.Initialized && Chaos.Initialized && ChaosAvailability.Initialized; }
    }

    void IAsyncData.Request()
    {
        // source is created in Start, so this must not be called before Start.
        source.Initialize();
    }

    void Start()
    {
        var session = Finder.FindOrThrow<SessionProvider>();
        source = new WargAdventureSource(this, session);
    }

    public static AdventureProvider Find()
    {
        return Finder.FindOrThrow<AdventureProvider>();
    }


    private WargAdventureSource source;


    private void markDirty()
    {
        dirty = true;
    }

    private bool dirty;
    public ulong Version
    {
        get
        {
            // Any number of changes since the last read add only one. For example, with version at
            // 1, two selection changes followed by one read return 2, not 3.
            if (dirty)
            {
                dirty = false;
                ++version;
            }

            return version;
        }
    }
    /// <summary>
    /// Starts at 1, so the first increment makes it 2.
    /// </summary>
    private ulong version = 1;
}

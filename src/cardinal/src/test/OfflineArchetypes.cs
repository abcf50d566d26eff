/*
 * Loads archetype data from disk under the app data path and serves it as a read-only map. Request
 * starts a single load command, and Initialized turns true once that command completes. All may
 * only be read after that point: on first access it parses the loaded data into a dictionary and
 * keeps the result. Version adds one once loading completes, so the finished load shows up as a
 * new version.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core;
using solnerex.core.osh;
using solnerex.core.commands;
using solnerex.core.data.async;

using solnerex.core.archetypes;
using solnerex.core.archetypes.commands;

using solnerex.core.math;
using solnerex.core.attributes;
using solnerex.core.attributes.math;
using solnerex.core.attributes.commands;
using solnerex.core.attributes.expressions;
using solnerex.core.attributes.expressions.commands;

using solnerex.core.launcher.tasks;
using solnerex.core.launcher;
using solnerex.core.math.curves;


namespace cardinal.src.test {
	public class OfflineArchetypes : VersionedModel, IArchetypeSource, IArchetypeFactory {
	    private LoadArchetypesFromDisk load;
    
	    private ReadOnlyDictionary<ArchetypeID, ArchetypeComponent> all = null;
	    public ReadOnlyDictionary<ArchetypeID, ArchetypeComponent> All {
	        get {
	            if (!Initialized) {
	                throw new InvalidOperationException("Not Initialized.");
	            }
	            
	            if(all == null) {
	                var archetypes = new Dictionary<ArchetypeID, ArchetypeComponent>();
	                // A failed parse is logged rather than thrown. Any entries added before the
	                // failure are still wrapped and cached, so later reads don't retry.
	                try {
	                    load.ParseInto(archetypes, this);
	                } catch {
	                    Debug.LogError("You need to log in at least once to use OfflineArchetypes!");
	                }
	                all = new ReadOnlyDictionary<ArchetypeID, ArchetypeComponent>(archetypes);
	            }
	            return all;
            }
	    }

	    public override ulong Version { get { return base.Version + (ulong)(Initialized ? 1 : 0); } }
	    
	    public bool Initialized { get { return load != null && load.Completed; } }
	    public void Request() {
	        if (load == null) {
	            var path = Paths.AppDataPath("archetypes");
	            load = new LoadArchetypesFromDisk(path);
	            CommandUtil.Execute(load);
	        }
        }

        // IArchetypeFactory impl
        ArchetypeComponent IArchetypeFactory.Create(ArchetypeID archetypeID, MutableAttributes attributes) {
            // Creating archetypes isn't supported here; callers always get null.
            return null;
        }
	}
}

/*
 * Counts, for any card, how many copies of its whole reprint family are in the card stacks. Counts
 * are rebuilt per progenitor whenever the stacks' version changes. Each stack's archetype is
 * traced to its progenitor, and then the progenitor and its reprints are walked recursively,
 * summing their stack counts. A shared visited set keeps a family from being counted twice and
 * stops reprint cycles.
 */
using System;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.session;
using solnerex.core.networking.wargServer.messages.outgoing;
using solnerex.core.subscriptions;
using hydra.deckeditor;
using UnityEngine;

namespace cardinal.src.cardsScreen.data {
	public class ReprintCounts : VersionedModel {
		private readonly Archetypes archetypes;
		private readonly IArchetypeStacks stacks;

		private ulong cachedStacks;

		private readonly Dictionary<ArchetypeID, int> progenitorCounts = new Dictionary<ArchetypeID, int>();
		private readonly HashSet<ArchetypeID> counted = new HashSet<ArchetypeID>();

		public ReprintCounts(Archetypes archetypes, IArchetypeStacks stacks) {
			this.archetypes = archetypes;
			this.stacks = stacks;
		}

		public int Get(ArchetypeComponent archetype) {
			this.updateCounts();
			
			// Lookup is by progenitor, so every print of a family returns the same total; families
			// absent from the stacks return 0.
			var progenitor = ArchetypeUtil.FindArchetypeProgenitor(archetype);
			int count;
			this.progenitorCounts.TryGetValue(progenitor.ArchetypeID, out count);
			return count;
		}

		private void updateCounts() {
			if (this.cachedStacks != this.stacks.Version) {
				this.cachedStacks = this.stacks.Version;
				this.progenitorCounts.Clear();
				foreach (var pack in this.stacks.Stacks) {
					// Example: stacks P×2 and its reprint R×1 give P's family 3; when the loop
					// reaches R, it is already visited and skipped.
					if (!this.counted.Contains(pack.Archetype.ArchetypeID)) {
						var progenitor = ArchetypeUtil.FindArchetypeProgenitor(pack.Archetype);
						var count = this.recurseCountPrints(progenitor);
                        this.progenitorCounts.Add(progenitor.ArchetypeID, count);
					}
				}
				// The visited set is cleared only after the whole pass, so it spans all stacks in
				// one rebuild.
				this.counted.Clear();
			}
		}
		
		private void logReprintError(ArchetypeComponent archetype) {
			Debug.LogError("Server Error: Loop detected in reprints!");
			var provider = Finder.FindOrThrow<SessionProvider>();
			if (!provider.Initialized) {
				Debug.LogWarning("Could not log error to server.");
				return;
			}
			provider.Write(new LogClientError("Reprint Loop", "Loop detected in reprint heirarchy.", new Dictionary<string,string> { 
				{"archetype", archetype.ArchetypeID.ToString()}
			}));
		}

		private int recurseCountPrints(ArchetypeComponent archetype) {
			// Revisiting an archetype contributes 0, which cuts a loop in the reprint data.
			if (!this.counted.Add(archetype.ArchetypeID)) {
				// if we tried to add and failed it's because the add was already there
				// This is an error on teh part of the author of the
				// archetypes sheet -- there's an infinite loop in the ArchetypeTags'
				// reprint data
				return 0;
			}
			int count;
			this.stacks.Counts.TryGetValue(archetype.ArchetypeID, out count);
			foreach (var id in archetype.GetOne<ArchetypeTags>().Reprints) {
				ArchetypeComponent nextArchetype;
				if (this.archetypes.All.TryGetValue(id, out nextArchetype)) {
					count += this.recurseCountPrints(nextArchetype);
				}
			}
			
			return count;
		}

		public override ulong Version
		{
			get { return base.Version + this.stacks.Version; }
		}
	}
}

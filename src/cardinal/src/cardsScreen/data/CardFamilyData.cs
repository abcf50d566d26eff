/*
 * Lists a selected card followed by the cards it upgrades into, as stacks a dialog can read by
 * index. It also carries the level at which the card is obtained. When the selected ID matches the
 * commerce data, its stack is used, so the selected entry's count reflects queued summons and
 * traps.
 */
using solnerex.core.collection;
using hydra.attributes;
using hydra.deckeditor;
using cardinal.src.dailyGoals;
using solnerex.core.archetypes;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using cardinal.src.personalProgression.data;
using solnerex.core.data.composition;
using cardinal.src.personalProgression;

namespace cardinal.src.cardsScreen.data {
    public class CardFamilyData : VersionedDataComponent {
        private readonly ArchetypeID selected;
        private readonly ReadOnlyCollection<ArchetypeStack> family;
        private readonly LevelPerkScheduleID levelData;
        private readonly CardCommerceData commerce;

        public CardFamilyData(ArchetypeID selected, ArchetypeStacks stacks, Archetypes archetypes, LevelPerkScheduleID levelData, CardCommerceData commerce) {
            this.selected = selected;
            this.commerce = commerce;

            // Using the commerce stack keeps the displayed count consistent with the pending
            // transaction.
            var selectedStack = selected == commerce.ArchetypeID ? commerce.Stack : stacks.Get(selected);
            var family = new List<ArchetypeStack>();
            var upgrades = selectedStack.Archetype.GetOne<CardProgressionData>().Upgrades;
            this.levelData = levelData;
            // Both branches put the selected card first, followed by its upgrades in list order.
            // For example, two upgrades give a Count of 3.
            if (upgrades.Count > 0) {
                family.Add(selectedStack);
                foreach (var up in upgrades) {
                    family.Add(getOrCreateStack(up, stacks, archetypes));
                }
            } else {
                family.Add(selectedStack);
            }
            this.family = family.AsReadOnly();
        }

        public int Count {
            get {
                return this.family.Count;
            }
        }

        public int LevelObtainedAt {
            get {
                // -1 when there is no level schedule.
                return this.levelData == null ? -1 : this.levelData.Level;
            }
        }

        public ArchetypeStack GetStackByFamilyIndex(int index, out bool selected) {
            var stack = this.family[index];
            // selected is true only for the entry whose ID equals the chosen archetype, which is
            // at index 0.
            selected = stack.Archetype.ArchetypeID ==  this.selected;
            return stack;
        }

        static ArchetypeStack getOrCreateStack(ArchetypeID id, ArchetypeStacks stacks, Archetypes archetypes) {
            var stack = stacks.Get(id);
            // Upgrades missing from stacks get a new stack. Its count comes from stacks.Counts and
            // is 0 when the ID is absent, because TryGetValue leaves count at its default.
            if (stack == null) {
                stack = stacks.Create(archetypes.All[id]);
                int count;
                stacks.Counts.TryGetValue(id, out count);
                stack.Count = count;
            }
            return stack;
        }
    }
}

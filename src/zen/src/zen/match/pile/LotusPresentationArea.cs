/*
 * A list area whose cards are whatever entities callers add, laid out in the order they were
 * added.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using solnerex.core;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using solnerex.core.data.composition;
using System.Linq;
using src.match.renderManagement.flavoredRenderProvider;

namespace zen.src.zen.match.pile {
    public class LotusPresentationArea : global::zen.src.zen.match.pile.LotusListArea {
        private List<EntityComponent> entities = new List<EntityComponent>();

        /// <summary>
        /// Returns the backing list itself, so changing the area while enumerating this throws.
        /// </summary>
        public IEnumerable<EntityComponent> Presented {
            get { return entities; }
        }

        protected override IList<EntityComponent> Entities {
            get {
                return entities;
            }
        }

        /// <summary>
        /// Duplicates are kept, so the same entity can be laid out twice.
        /// </summary>
        public void AddEntity(EntityComponent entity) {
            entities.Add(entity);
        }
        
        /// <summary>
        /// Removes only the first occurrence.
        /// </summary>
        public void RemoveEntity(EntityComponent entity) {
            entities.Remove(entity);
        }
        
        /// <summary>
        /// Removes every occurrence of each given entity. The parameter hides the field, hence
        /// this.entities.
        /// </summary>
        public void RemoveEntities(IEnumerable<EntityComponent> entities) {
            this.entities.RemoveAll(a => entities.Contains(a));
        }
        
        public void AddEntities(IEnumerable<EntityComponent> entities) {
            this.entities.AddRange(entities);
        }
        
        public void ClearEntities() {
            entities.Clear();
        }
    }
}

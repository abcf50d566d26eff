/*
 * Models game entities as a tree in which each entity gets a fresh GUID id, registers itself in
 * the match's Entities on construction, and keeps an ordered child list plus a Parent link. Within
 * this class, MoveTo is the only member that changes the tree, and it keeps the parent's child
 * list and the Parent link in step. Serialize walks the tree recursively into SerializedEntity
 * records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solnerex.core;
using solnerex.core.attributes;
using solnerex.core.match;
using solnerex.core.match.messages;
using solnerex.core.util;
using offlinePlay.offlineActions;
using UnityEngine;

namespace offlinePlay.offlineEntities {
    public class OfflineEntity : OfflineAttributes {
        public OfflinePlayerEntity OwningPlayer;
        public readonly string Name;
        public readonly EntityID EntityID;

        public OfflineEntity(string name) : this(null, null, name) { }

        public OfflineEntity(OfflinePlayerEntity owningPlayer = null, OfflineArchetype archetype = null, string name = "") : base(archetype) {
            Name = name;
            OwningPlayer = owningPlayer;
            EntityID = new EntityID(Guid.NewGuid());
            // Every new entity starts with no parent, so until it is moved it counts as a root in
            // Run's playmat lookup.
            Finder.FindOrThrow<OfflineMatch>().Entities[EntityID] = this;
        }

        private readonly List<OfflineEntity> children = new List<OfflineEntity>();
        public OfflineEntity Parent { get; private set; }
        public IEnumerable<OfflineEntity> Children { get { return children; } }

        public IEnumerable<OfflineEntity> Descendents {
            get {
                // Pre-order: the entity itself first, then each child's subtree in list order.
                return this.Only().Concat(children.SelectMany(@as => @as.Descendents));
            }
        }

        /// <summary>
        /// Passing null detaches the entity and leaves it as a root; position 0 puts it first among
        /// the new parent's children.
        /// </summary>
        public OfflineEntity MoveTo(OfflineEntity newParent, int positionInParent = 0) {
            if (Parent != null) {
                Parent.RemoveChild(this);
            }
            if (newParent != null) {
                newParent.AddChild(this, positionInParent);
            }
            Parent = newParent;
            return this; //fluent
        }

        private void AddChild(OfflineEntity child, int position = 0) {
            if (position < 0) {
                // Negative positions count from the end: with 3 children, -1 inserts at index 3
                // (last) and -2 inserts at index 2 (before the last).
                children.Insert(children.Count + 1 + position, child);
            } else {
                children.Insert(position, child);
            }
        }

        private void RemoveChild(OfflineEntity child) {
            children.Remove(child);
        }

        public SerializedEntity Serialize() {
            // Walks the parent chain and refuses to serialize an entity that is its own ancestor.
            for (OfflineEntity ancestor = Parent; ancestor != null; ancestor = ancestor.Parent) {
                if (ancestor == this) {
                    throw new Exception("Serializing OfflineEntity " + Name + " that is it's own ancestor");
                }
            }
            var cs = new List<SerializedEntity>();
            foreach (var child in children) {
                cs.Add(child.Serialize());
            }
            // Serialized children come out in reverse list order, so children [A, B, C] serialize
            // as [C, B, A].
            cs.Reverse();
            return new SerializedEntity {
                Attributes = SerializeAttributes(),
                Children = cs.ToArray(),
                EntityID = EntityID,
                EntityName = Name,
                OwningPlayerID = OwningPlayer == null ? null : OwningPlayer.AccountID,
                ParentID = Parent == null ? null : Parent.EntityID,
            };
        }

        public OfflineAction Shuffle() {
            // Reorders the children in place, then returns an action that sends a Shuffled message
            // carrying this entity's id.
            children.Shuffle();
            return new Shuffled { EntityID = (Guid)EntityID }.Send();
        }

        public override string ToString() {
            // Shows the Name field followed by the value of the CoreAttributes.Name attribute from
            // the base attributes.
            return Name + " [" + GetAttribute(CoreAttributes.Name.Key).Value + "]";
        }
    }
}

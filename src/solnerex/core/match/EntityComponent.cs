/*
 * Holds one node of an entity tree: its IDs, its attribute set, its name and "introduced" flag,
 * and its parent and ordered children. AddChild and RemoveChild keep each child's Parent in step
 * with the parent's children list, and AddChild refuses any link that would form a cycle. The
 * attribute reads required by AttributeDataComponent are passed straight to the mutable attribute
 * store. Version adds a private counter to the children list's own version. The counter is bumped
 * lazily on the next read after the name, the flag or the parent changes.
 */
using solnerex.core.data;
using solnerex.core.attributes;
using solnerex.core.account;
using solnerex.core.data.composition;
using System.Collections.Generic;
using System;
using System.Text;

namespace solnerex.core.match
{
    public class EntityComponent : AttributeDataComponent, IVersionedModel
    {
        private readonly EntityID _EntityID;
        private readonly AccountID _OwningPlayerID;
        /// <summary>
        /// Attribute store changed by Introduce, ResetAttributes, ModifyAttribute and
        /// RemoveAttribute, and read by the IReadOnlyAttributes overrides.
        /// </summary>
        protected readonly MutableAttributes attributes;

        private string _EntityName;
        private bool _Introduced;
        /// <summary>
        /// Back-reference that AddChild sets and RemoveChild clears, so it matches whichever parent
        /// lists this entity among its children.
        /// </summary>
        private EntityComponent _Parent;

        /// <summary>
        /// Mutable list used internally; callers get only the read-only view exposed as Children.
        /// </summary>
        private readonly VersionedList<EntityComponent> children;
        public readonly IVersionedList<EntityComponent> Children;

        /// <summary>
        /// Starts at 1 and only grows. The dirty flag delays the increment until Version is read,
        /// so any number of changes between two reads count as one bump.
        /// </summary>
        private ulong _Version = 1;
        private bool dirty;

        public EntityComponent(
            EntityID id,
            AccountID owningPlayerID,
            MutableAttributes attributes)
        {
            this._EntityID = id;
            this._OwningPlayerID = owningPlayerID;
            this.attributes = attributes;

            children = new VersionedList<EntityComponent>(null);
            Children = children.AsReadOnly;
        }

        public EntityID EntityID
        {
            get { return _EntityID; }
        }

        public AccountID OwningPlayerID
        {
            get { return _OwningPlayerID; }
        }

        #region Versioning
        public string EntityName
        {
            get { return _EntityName; }
            private set
            {
                // The value is compared first, so assigning the name it already has does not mark
                // the entity dirty.
                if (_EntityName != value)
                {
                    this._EntityName = value;
                    markDirty();
                }
            }
        }

        public bool Introduced
        {
            get { return _Introduced; }
            private set
            {
                if (_Introduced != value)
                {
                    this._Introduced = value;
                    markDirty();
                }
            }
        }

        public EntityComponent Parent
        {
            get { return _Parent; }
            private set
            {
                // Compares by identity, so only a move to a different entity object marks the
                // entity dirty.
                if (!ReferenceEquals(_Parent, value))
                {
                    this._Parent = value;
                    markDirty();
                }
            }
        }

        /// <summary>
        /// Reading this has a side effect: a pending dirty flag is cleared and the counter goes up
        /// by one. For example, setting EntityName and Introduced and then reading Version takes
        /// _Version from 1 to 2. If Children.Version is 5, the result is 7.
        /// </summary>
        public ulong Version
        {
            get
            {
                if (dirty)
                {
                    dirty = false;
                    _Version++;
                }

                return _Version + Children.Version;
            }
        }

        private void markDirty()
        {
            dirty = true;
        }
        #endregion

        public void SortChildren(Comparison<EntityComponent> comparison)
        {
            children.Sort(comparison);
        }

        public void AddChild(EntityComponent childEntity)
        {
            this.AddChild(childEntity, null);
        }

        /// <summary>
        /// Inserts a child at a position, or appends it when the position is null, negative or past
        /// the end. A child that already belongs to another parent is moved here. Throws if the
        /// child is this entity or one of its ancestors.
        /// </summary>
        public void AddChild(EntityComponent childEntity, int? positionInParent)
        {
            if (object.ReferenceEquals(childEntity, this))
            {
                string name = childEntity.GetOne<NameData>().Name;

                throw new Exception(string.Format("Entity can't be its own parent. {0}:{1}", childEntity.EntityID, name));
            }

            if (childEntity.HasDescendant(this))
            {
                string name = childEntity.GetOne<NameData>().Name;

                throw new Exception(string.Format("Entity can't be the ancestor of its own parent. {0}:{1}", childEntity.EntityID, name));
            }

            // Captured before Parent is overwritten, so the old parent can still be detached at
            // the end.
            var childParent = childEntity.Parent;
            if (childParent == this)
            {
                // Removing first lets a child be reordered within this parent, and the range check
                // below then uses the shortened count. With [a,b,c] and c moved to position 3, the
                // count drops to 2 and 3 > 2, so c is appended at index 2.
                this.children.Remove(childEntity);
            }

            // With 3 children, a position of 7 or -1 becomes 3, which appends the child.
            if (!positionInParent.HasValue || positionInParent.Value < 0 || positionInParent.Value > children.Count)
            {
                positionInParent = this.children.Count;
            }

            var position = positionInParent.Value;

            this.children.Insert(position, childEntity);
            childEntity.Parent = this;

            // This runs after Parent already points here. RemoveChild on the old parent therefore
            // only drops the entry from its list and leaves the new Parent link alone.
            if (childParent != null && !object.ReferenceEquals(childParent, this))
            {
                childParent.RemoveChild(childEntity);
            }
        }

        /// <summary>
        /// Parent is cleared only if it still points here. A call made by AddChild after
        /// reparenting thus leaves the child's new parent in place.
        /// </summary>
        public void RemoveChild(EntityComponent childEntity)
        {
            this.children.Remove(childEntity);

            if (object.ReferenceEquals(childEntity.Parent, this))
            {
                childEntity.Parent = null;
            }
        }

        /// <summary>
        /// Replaces the whole attribute set, then sets the name and marks the entity introduced;
        /// the name and flag changes each mark it dirty.
        /// </summary>
        public void Introduce(string entityName, IEnumerable<IAttribute> attributes)
        {
            this.attributes.ReplaceWith(attributes);
            this.EntityName = entityName;
            this.Introduced = true;
        }

        /// <summary>
        /// Clears the flag and the attributes but keeps the name, so ModifyAttribute is ignored
        /// until Introduce runs again.
        /// </summary>
        public void ResetAttributes()
        {
            this.Introduced = false;
            this.attributes.Clear();
        }

        public void ModifyAttribute(IAttribute attribute)
        {
            // Updates sent before Introduce are dropped silently. RemoveAttribute has no such
            // check.
            if (this.Introduced)
            {
                this.attributes.SetAttribute(attribute);
            }
        }

        public void RemoveAttribute(IAttributeDefinition attribute)
        {
            this.attributes.ClearAttribute(attribute);
        }

        public bool IsDirectParentOf(EntityComponent entity)
        {
            return entity != null && ReferenceEquals(entity.Parent, this);
        }

        public bool IsDirectChildOf(EntityComponent entity)
        {
            // A root entity, whose Parent is null, returns true when given null.
            return object.ReferenceEquals(this.Parent, entity);
        }

        /// <summary>
        /// Walks up the parent chain by identity; the cost grows with the tree's depth. Null, or
        /// the entity itself, yields false.
        /// </summary>
        public bool HasAncestor(EntityComponent entity)
        {
            bool hasAncestor = false;

            if (entity != null)
            {
                for (EntityComponent parent = Parent; parent != null; parent = parent.Parent)
                {
                    if (ReferenceEquals(parent, entity))
                    {
                        hasAncestor = true;
                        break;
                    }
                }
            }

            return hasAncestor;
        }

        public bool HasDescendant(EntityComponent entity)
        {
            // Reduced to the reverse question, so a null argument gives false.
            return entity != null ? entity.HasAncestor(this) : false;
        }

        /// <summary>
        /// Both conversions map a null entity to null instead of throwing.
        /// </summary>
        public static implicit operator ReadOnlyAttributes(EntityComponent entity)
        {
            return entity != null ? entity.attributes.AsReadOnly : null;
        }

        public static implicit operator DataComposition(EntityComponent entity)
        {
            return entity != null ? entity.Composition : null;
        }

        public override string ToString()
        {
            // A root entity shows an empty parent ID. Children are listed one per line, numbered
            // from 1 by their position in the list.
            string parentEntityID = Parent == null ? string.Empty : Parent.EntityID.ToString();
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < children.Count; i++)
            {
                if (builder.Length > 0)
                {
                    builder.Append("\n");
                }

                builder.AppendFormat("    ({0}): {1}", i + 1, children[i].EntityName);
            }

            return string.Format(
                "Entity Component:\n  {0}\n  Introduced:{1}\n  Entity ID:{2}\n Parent EntityID:  {3}\n  Children:\n{4}",
                this.EntityName,
                this.Introduced,
                this.EntityID,
                parentEntityID,
                builder.ToString());
        }

        #region IReadOnlyAttributes

        public override IAttribute GetAttribute(int key)
        {
            return this.attributes.GetAttribute(key);
        }

        public override IAttribute<V> GetAttribute<V>(AttributeDefinition<V> definition)
        {
            return this.attributes.GetAttribute(definition);
        }

        public override IEnumerator<IAttribute> GetEnumerator()
        {
            return this.attributes.GetEnumerator();
        }

        #endregion
    }
}

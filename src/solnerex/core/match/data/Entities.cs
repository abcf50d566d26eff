using System.Collections.Generic;
using solnerex.core.account;
using solnerex.core.attributes;
using solnerex.core.match.messages;

namespace solnerex.core.match.data
{
    /// <summary>
    /// The entity tree of one match, under the Playmat, with every entity by its ID. The game's
    /// subclass builds each entity (createEntity) and gives it its data when it is added and when
    /// its attributes are introduced; the match's messages then add, introduce, move, modify and
    /// destroy entities through the members below. All's version rises as entities come and go,
    /// each entity's own version as its attributes, parent and children change.
    /// </summary>
    public abstract class Entities
    {
        private readonly VersionedMap<EntityID, EntityComponent> all = new VersionedMap<EntityID, EntityComponent>();

        public EntityComponent Playmat { get; private set; }

        public ReadOnlyVersionedMap<EntityID, EntityComponent> All
        {
            get { return all.AsReadOnly; }
        }

        /// <summary>
        /// Throws KeyNotFoundException for an ID that is not (or no longer) in the match.
        /// </summary>
        public EntityComponent this[EntityID id]
        {
            get { return all[id]; }
        }

        protected abstract EntityComponent createEntity(EntityID id, AccountID owningPlayerID, EntityComponent parent);

        /// <summary>
        /// Called once an entity hangs under its parent and is listed in All.
        /// </summary>
        protected abstract void add(EntityComponent entity);

        /// <summary>
        /// Called once an entity holds the attributes it was introduced with.
        /// </summary>
        protected abstract void introduce(EntityComponent entity, IHasAttributes attributes);

        public abstract EntityComponent GetPlayerByIndex(int playerIndex);

        public abstract EntityComponent GetPlayerPile(int playerIndex, string pileName);

        public abstract EntityComponent GetPlaymatPile(string pileName);

        /// <summary>
        /// Builds the tree from a saved state, parents before children, so that each entity is
        /// added and introduced after its parent; the root becomes the Playmat.
        /// </summary>
        protected void initialize(SerializedEntity playmat)
        {
            initialize(playmat, null);
        }

        private void initialize(SerializedEntity serialized, EntityComponent parent)
        {
            EntityComponent entity = createEntity(serialized.EntityID, serialized.OwningPlayerID, parent);
            if (parent == null)
            {
                Playmat = entity;
            }
            else
            {
                parent.AddChild(entity);
            }
            all[entity.EntityID] = entity;
            if (serialized.Introduced)
            {
                entity.Introduce(serialized.EntityName, serialized.Attributes);
            }
            add(entity);
            if (serialized.Introduced)
            {
                introduce(entity, serialized.Attributes);
            }
            if (serialized.Children != null)
            {
                foreach (SerializedEntity child in serialized.Children)
                {
                    initialize(child, entity);
                }
            }
        }

        /// <summary>
        /// A new entity, last among its parent's children; it has no attributes until Introduce.
        /// </summary>
        public void Add(EntityID id, AccountID owningPlayerID, EntityID parentID)
        {
            EntityComponent parent = all[parentID];
            EntityComponent entity = createEntity(id, owningPlayerID, parent);
            parent.AddChild(entity);
            all[id] = entity;
            add(entity);
        }

        /// <summary>
        /// Replaces the entity's attributes with the given ones.
        /// </summary>
        public void Introduce(EntityID id, string entityName, IHasAttributes attributes)
        {
            EntityComponent entity = all[id];
            entity.Introduce(entityName, attributes);
            introduce(entity, attributes);
        }

        /// <summary>
        /// Null or an out-of-range position puts the entity last in the destination.
        /// </summary>
        public void Move(EntityID id, EntityID destinationID, int? positionInParent)
        {
            all[destinationID].AddChild(all[id], positionInParent);
        }

        public void ModifyAttribute(EntityID id, IAttribute attribute)
        {
            all[id].ModifyAttribute(attribute);
        }

        public void ResetAttributes(EntityID id)
        {
            all[id].ResetAttributes();
        }

        /// <summary>
        /// Takes the entity, with everything under it, out of its parent and out of All.
        /// </summary>
        public void Remove(EntityID id)
        {
            EntityComponent entity = all[id];
            if (entity.Parent != null)
            {
                entity.Parent.RemoveChild(entity);
            }
            forget(entity);
        }

        private void forget(EntityComponent entity)
        {
            all.Remove(entity.EntityID);
            for (int i = 0; i < entity.Children.Count; i++)
            {
                forget(entity.Children[i]);
            }
        }

        /// <summary>
        /// An entity outside the match, in no parent and not in All, holding the given attributes
        /// and the data the game gives its entities; for showing what an entity was.
        /// </summary>
        public EntityComponent CreateFalseEntity(EntityID id, IHasAttributes attributes)
        {
            EntityComponent entity = createEntity(id, null, null);
            entity.Introduce(null, attributes);
            return entity;
        }
    }
}

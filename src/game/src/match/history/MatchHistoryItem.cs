/*
 * Wraps one play-history entity and lazily decodes three of its attributes into a source entity, a
 * list of target entities and an event type. Each getter compares the attribute's current version
 * with the last version it decoded and decodes again only when the version has moved, so repeated
 * reads are cheap. Decoding turns each serialized entry into a PlayHistoryEntity. Each one is
 * built on a false entity from HydraEntities, together with its effects, and null effects and null
 * targets are dropped. Version adds the base version and the three attribute versions, so any
 * attribute change shows up to anything comparing versions.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using solnerex.core.data.composition;
using solnerex.core.match;
using hydra.attributes;
using hydra.match;
using solnerex.core.attributes;
using game.src.match.history.serialization;

namespace game.src.match.history {
    public class MatchHistoryItem : VersionedModel {
        private readonly HydraEntities entities;
        private readonly EntityComponent entity;

        private readonly IAttribute<SerializablePlayHistoryEntity> sourceAttribute;
        private readonly IAttribute<SerializablePlayHistoryEntity[]> targetsAttribute;
        private readonly IAttribute<string> typeAttribute;

        private PlayHistoryEntity source;
        private readonly List<PlayHistoryEntity> targets;
        /// <summary>
        /// Read-only view over targets. Because targets is refilled in place, anyone holding an
        /// earlier Targets result sees the new contents.
        /// </summary>
        private readonly ReadOnlyCollection<PlayHistoryEntity> unsafeTargets;
        private EventType eventType;

        /// <summary>
        /// Last attribute versions that were decoded. They start at 0, so an attribute whose
        /// version is still 0 is never decoded and its field keeps its initial value.
        /// </summary>
        private ulong cachedSource;
        private ulong cachedTargets;
        private ulong cachedType;

        public MatchHistoryItem(HydraEntities entities, EntityComponent entity) {
            this.entities = entities;
            this.entity = entity;

            // The three attribute handles are fetched once here and used for the item's whole
            // lifetime.
            var attributes = (ReadOnlyAttributes)entity;
            sourceAttribute = attributes.GetAttribute<SerializablePlayHistoryEntity>(HydraAttributes.PlayHistorySource);
            targetsAttribute = attributes.GetAttribute<SerializablePlayHistoryEntity[]>(HydraAttributes.PlayHistoryTargets);
            typeAttribute = attributes.GetAttribute<string>(HydraAttributes.PlayHistoryEventType);

            targets = new List<PlayHistoryEntity>();
            unsafeTargets = targets.AsReadOnly();
        }

        public EntityID ID {
            get { return entity.EntityID; }
        }

        public bool Introduced {
            get { return entity.Introduced;  }
        }

        public PlayHistoryEntity Source {
            get {
                updateSource();
                return source;
            }
        }

        public ReadOnlyCollection<PlayHistoryEntity> Targets {
            get {
                updateTargets();
                return unsafeTargets;
            }
        }

        public EventType EventType {
            get {
                updateType();
                return eventType;
            }
        }

        private void updateSource() {
            // Each decode creates new false entities, so Source returns a new object after the
            // attribute changes and the same object otherwise.
            if(cachedSource != sourceAttribute.Version) {
                cachedSource = sourceAttribute.Version;

                source = deserialize(sourceAttribute.Value);
            }
        }

        private void updateTargets() {
            if(cachedTargets != targetsAttribute.Version) {
                cachedTargets = targetsAttribute.Version;

                // The list is cleared and refilled rather than replaced, so unsafeTargets keeps
                // pointing at the live contents.
                targets.Clear();
                if(targetsAttribute.Value != null) {
                    foreach(var target in targetsAttribute.Value) {
                        if(target != null) targets.Add(deserialize(target));
                    }
                }
            }
        }

        private void updateType() {
            if(cachedType != typeAttribute.Version) {
                cachedType = typeAttribute.Version;
                // EventType.UNKNOWN is passed as the fallback value for the parse.
                eventType = EnumUtil.ParseOrDefault(typeAttribute.Value, EventType.UNKNOWN);
            }
        }

        public override ulong Version {
            get {
                // The versions are summed, so a bump in any single attribute raises the total. For
                // example, base 4 with attribute versions 2, 3 and 1 gives 10, and bumping targets
                // from 3 to 4 gives 11.
                return base.Version + sourceAttribute.Version + targetsAttribute.Version + typeAttribute.Version;
            }
        }

        private PlayHistoryEntity deserialize(SerializablePlayHistoryEntity entity) {
            if(entity == null) return null;

            var list = new List<PlayHistoryEffect>();
            if(entity.Effects != null) {
                foreach(var effect in entity.Effects) {
                    var e = deserialize(effect);
                    if(e != null) list.Add(e);
                }
            }

            // In this method, entity is the serialized parameter, which shadows the field; its ID
            // and Attrs feed CreateFalseEntity.
            return new PlayHistoryEntity(entities.CreateFalseEntity(entity.ID, entity.Attrs), list);
        }

        private PlayHistoryEffect deserialize(SerializablePlayHistoryEffect effect) {
            if(effect == null) return null;
            return new PlayHistoryEffect(effect.EffectType, effect.Amount);
        }
    }
}

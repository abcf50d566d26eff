/*
 * A render requester that pins an entity's card at the transform another entity's card had when
 * the requester was built, on a given layer and optionally hidden. The constructor takes that
 * transform from the RendererManager's card configurations, logs an error naming the other
 * entity's parent when there is none, and calls Register. UpdateCards then writes the stored
 * transform and visibility into the entity's configuration each time it runs.
 */
using System.Collections.Generic;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using UnityEngine;
using zen.attributes;

namespace zen.src.zen.match.disposableRequesters
{
    public class StationaryRequester : DisposableRenderRequester
    {
        private EntityComponent entity;
        private GlobalTransform transform;
        private bool hidden = false;

        /// <summary>
        /// Holds the entity at its own current position.
        /// </summary>
        public StationaryRequester(EntityComponent entity, MatchCardLayer layer, bool hidden = false)
            : this(entity, entity, layer, hidden)
        {
        }

        /// <summary>
        /// Holds the entity on the gameplay animation layer at the source's position while a curve
        /// runs from the context's start to its end toward the destination.
        /// </summary>
        public StationaryRequester(EntityComponent entity, EntityComponent source, global::zen.src.prefabs.ZenKabbageContext context, bool hidden, EntityComponent destination)
            : this(entity, source, MatchCardLayer.GameplayAnimation, hidden)
        {
        }

        public StationaryRequester(EntityComponent entity, EntityComponent other, MatchCardLayer layer, bool hidden = false)
        {
            this.entity = entity;
            Layer = (int)layer;
            this.hidden = hidden;
            // This stays at the default when the other card has no configuration, and the entity
            // is then placed at that default transform.
            transform = default(GlobalTransform);

            VisibilityConfiguration config = null;
            if (solnerex.core.Finder.FindOrThrow<RendererManager>().GetCards().TryGetValue(other.Composition, out config))
            {
                transform = config.Transform;
            }
            else
            {
                Debug.LogError("StationaryRequester trying to hold something that has no position: " +
                    other.Composition.GetOne<EntityComponent>().Parent.GetAttribute<LocalizableText>(ZenAttributes.Name).Value.DisplayText);
            }

            Register();
        }

        public override void UpdateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
        {
            // The transform is a snapshot taken at construction, so later moves of the other card
            // do not affect it.
            var config = getConfig(cards, entity.Composition).GetOne<VisibilityConfiguration>();
            config.Transform = transform;
            config.Show = !hidden;
        }
    }
}

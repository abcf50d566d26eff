/*
 * Render requester that, while an archetype is assigned, shows that archetype's composition at
 * this object's global transform, parenting its transform data here with an identity local
 * transform. With no archetype it requests nothing, and its layer is always 0.
 */
using System.Collections.Generic;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;

namespace game.deckeditor
{
    class ArchetypeRequester : RenderRequester 
    {
		public ArchetypeComponent Archetype = null;

        protected override void updateCards (IDictionary<DataComposition, VisibilityConfiguration> cards)
        {
            if (Archetype != null)
            {
                var config = getConfig(cards, Archetype.Composition);
                config.Transform = new GlobalTransform(transform);
                config.Show = true;

                config.GetOne<TransformData>().Parent = transform;
                config.GetOne<TransformData>().LocalTransform = LocalTransform.IdentityTransform;
            }
        }

        public override int Layer => 0;
    }
}

/*
 * Adapts the library's targeted effect between a source and a target entity to this game. Its
 * context gains the Phone flavor on iOS and the Projectile flavor on every platform. The animator
 * comes from the scene's LotusKabbageFarm using that context, and entity ids are resolved through
 * the match data's entity table.
 */
using solnerex.core;
using solnerex.core.animation.commands;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.platform;
using solnerex.core.prefabs;
using solnerex.core.prefabs.implementations.byflavor;
using zen.src.prefabs;
using zen.src.zen.match;
using UnityEngine;

namespace zen.src.match.effects.zenEffects {
	public class TargetedEffect : solnerex.core.animation.commands.TargetedEffect<PrefabFlavorContext, PrefabFlavorsMetaData> {
        public TargetedEffect(EntityID source, EntityID target, PrefabFlavorContext context) : base(source, target, context) {}

		protected override PrefabFlavorContext ApplyContext(PrefabFlavorContext context) {
			// Phone is added before Projectile, so on iOS the returned context carries both
			// flavors.
			if (PlatformUtil.CurrentPlatform == Platforms.iOS) {
				context = context.WithFlavors("Phone");
			}

			return context.WithFlavors("Projectile");
		}

		protected override RenderAnimator GetAnimator() {
			return Finder.FindOrThrow<LotusKabbageFarm>().Get<RenderAnimator>(context);
		}

		protected override EntityComponent GetEntity(EntityID entity) {
			return Finder.FindOrThrow<MatchData>().Entities[entity];
		}


	}
}

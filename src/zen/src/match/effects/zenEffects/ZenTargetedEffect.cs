/*
 * Zen version of a targeted effect. It adds flavors to the animation context, gets its render
 * animator from the scene's ZenKabbageFarm keyed by the context, and looks up entities by ID in
 * ZenMatchData.
 */
using solnerex.core.match;
using solnerex.core.animation.commands;
using zen.match;
using zen.src.prefabs;
using zen.match.data;
using solnerex.core.commands;
using solnerex.core;
using solnerex.core.client;
using solnerex.core.platform;

namespace zen.src.match.effects.zenEffects {
  public class ZenTargetedEffect : TargetedEffect<ZenKabbageContext, ZenMetaKabbage> {
    public ZenTargetedEffect (EntityID source, EntityID target, ZenKabbageContext context) : base(source, target, context) {
    }

    override protected ZenKabbageContext ApplyContext (ZenKabbageContext context){
      // On the platform numbered 2 the Phone flavor is added first. The Projectile flavor is then
      // added on every platform.
      if(PlatformUtil.CurrentPlatform == 2u){
        context = context.WithFlavor(ZenKabbageFlavors.Phone);
      }
      return context.WithFlavor(ZenKabbageFlavors.Projectile);
    }

    override protected RenderAnimator GetAnimator (){
      var farm = Finder.FindOrThrow<ZenKabbageFarm>();
      return farm.Get<RenderAnimator>(this.context);
    }

    override protected EntityComponent GetEntity (EntityID entity){
      return Finder.FindOrThrow<ZenMatchData>().Entities[entity];
    }
  }
}

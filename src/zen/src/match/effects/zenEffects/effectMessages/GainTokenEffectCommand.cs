/*
 * Command built from a GainTokenEffect message that plays a token animation from the Pond end
 * point to the target entity's end point.
 */
using System.Collections;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.commands;
using solnerex.core.animation.commands;
using zen.src.prefabs;
using zen.src.match.sequences;
using zen.match;
using zen.match.data;
using solnerex.core;
using System.Diagnostics;
using solnerex.core.client;
using core.data.JSON;

namespace zen.src.match.effects.zenEffects.effectMessages {
  public class GainTokenEffectCommand : ContextCommand {

    public readonly EntityID source;
    public readonly EntityID target;

    [MessageCommandConstructor]
    public GainTokenEffectCommand (GainTokenEffect message){
      this.source = message.Source;
      this.target = message.Target;
    }

    [DebuggerHidden]
    override protected IEnumerator execute (){
      // Same path as the gift command, but with the Token flavor. ZenTargetedEffect then adds its
      // own Projectile flavor, and the Phone flavor on platform 2.
      yield return CommandUtil.Execute(
        new ZenTargetedEffect(
          this.source,
          this.target,
          this.Context.WithStart(ZenEndPoints.EndPoint.Pond).WithEnd(ZenEndPoints.EndPointFor(this.target)).WithFlavor(ZenKabbageFlavors.Token)
        )
      );
    }
  }
}

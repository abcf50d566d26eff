/*
 * JSON effect message that names a gift's source and target entities, plus the command built from
 * it that plays the gift animation.
 */
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.commands;
using solnerex.core.animation.commands;
using zen.src.prefabs;
using zen.src.match.sequences;
using zen.match;
using core.data.JSON;
using JsonFx.Json;
using System.Collections;
using System.Diagnostics;

namespace zen.src.match.effects.zenEffects.effectMessages {

  [SolnerexJsonEffect]
  public class GainGiftEffect : EffectMessage {
    [JsonName("source")]
    public EntityID Source;
    [JsonName("target")]
    public EntityID Target;
  }

  public class GainGiftEffectCommand : ContextCommand{

    public readonly EntityID source;
    public readonly EntityID target;

    /// <summary>
    /// Marked as the constructor that builds this command from a GainGiftEffect message. It copies
    /// both IDs into read-only fields.
    /// </summary>
    [MessageCommandConstructor]
    public GainGiftEffectCommand (GainGiftEffect message){
      this.source = message.Source;
      this.target = message.Target;
    }

    [DebuggerHidden]
    override protected IEnumerator execute (){
      // Runs a ZenTargetedEffect whose path starts at the Pond end point and ends at the target's
      // end point, with the Gift flavor added. It yields the result of CommandUtil.Execute back to
      // the command runner.
      yield return CommandUtil.Execute(
        new ZenTargetedEffect(
          this.source,
          this.target,
          this.Context.WithStart(ZenEndPoints.EndPoint.Pond).WithEnd(ZenEndPoints.EndPointFor(this.target)).WithFlavor(ZenKabbageFlavors.Gift)
        )
      );
    }
  }
}

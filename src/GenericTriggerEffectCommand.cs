/*
 * Plays trigger feedback for an effect's source card as one step in an effect sequence. For an
 * introduced, in-play source that is not the playmat, it plays the effect's sound, then either
 * fires the card's own triggered component or spawns a temporary effects area, waits until that
 * area completes, and queues its removal.
 */
using System.Collections;
using cardinal.match.commands;
using cardinal.src.audio.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.match.commands;
using hydra.enums;
using hydra.match;
using hydra.match.commands;
using hydra.match.effects;
using hydra.match.messages;
using hydra.match.data;
using solnerex.core.match;
using UnityEngine;

public class GenericTriggerEffectCommand: SequenceEffect<GenericTriggerEffect>
{
    private PlaySFX effectSFX; 

    [MessageCommandConstructorAttribute]
    public GenericTriggerEffectCommand(GenericTriggerEffect effect) : base(effect)
    {
    }

    protected override IEnumerator execute()
    {
        bool inPlayValue = true;
        var match = DataProvider.Get<HydraMatchData>();
        var source = match.Entities.All[Effect.Source];
        InPlayData inPlay;
        
        // Only introduced, in-play sources other than the playmat show a trigger; anything else
        // plays nothing.
        if (source != match.Entities.Playmat && source.Introduced && source.TryGetOne<InPlayData>(out inPlay) && inPlay.Value == inPlayValue)
        {
            effectSFX = new PlaySFX(Effect.soundEffect);
            CommandUtil.Execute(effectSFX);

            // Cards with the VFX keyword play their own trigger animation instead of the standard
            // effect.
            if (source.GetOne<HydraKeywordData>().Has(Keywords.VFX))
            {
                source.GetOne<TriggeredComponent>().Trigger();
            }
            else
            {
                // Sources in the support area use the edict trigger effect.
                bool isEdict = source.Parent.IsSupportArea();
                MatchEffectConfig effectConfig = !isEdict ? MatchEffects.GetConfig("trigger") : MatchEffects.GetConfig("edictTrigger");
                // A new GameObject is created for each trigger, and this command holds it until it
                // hands it to the destroy command below.
                var effectArea = new GameObject("genericEffect").AddComponent<MatchEffectsArea>();
                effectArea.Init(effectConfig, source);
                effectArea.Play(null);

                // Yielding null once per frame keeps the sequence from moving on until the effects
                // area reports completion.
                while (!effectArea.Completed)
                {
                    yield return null;
                }
            
                // Removal goes through the command executor and happens only on this branch,
                // because the VFX branch creates no effects area.
                Finder.FindOrThrow<CommandExecutor>().Execute(new DestroyEffectOnComplete(effectArea));
            }
        }
    }
}

/*
 * Asks the match for the lane icon tied to the effect's source entity and plays its effect when
 * one exists. The command finishes in the same frame.
 */
using System.Collections;
using solnerex.core.data.providers;
using solnerex.core.match.commands;
using hydra.match;
using hydra.match.messages;

public class LaneTriggerEffectCommand : SequenceEffect<LaneTriggerEffect>
{
    [MessageCommandConstructorAttribute]
    public LaneTriggerEffectCommand(LaneTriggerEffect effect) : base(effect)
    { }

    protected override IEnumerator execute()
    {
        HydraMatchData match = DataProvider.Get<HydraMatchData>();
        LanePieceIcon lanePieceIcon = match.GetLaneIconForEntity(Effect.Source);
        if (lanePieceIcon != null)
        {
            lanePieceIcon.PlayEffect();
        }

        yield break;
    }
}

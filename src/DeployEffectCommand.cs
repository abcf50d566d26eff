/*
 * Plays the "trigger" match effect and a sound on the entity given as the summon effect's source.
 * If that entity is not in the match's entity table, execute logs a warning and stops. Otherwise
 * it preloads the sound and waits for the preload. It then creates an effect area, waits 0.75
 * seconds, and plays the effect and the sound together. Finally it hands the area to
 * DestroyEffectOnComplete.
 */
using System.Collections;
using cardinal.src.audio;
using cardinal.src.audio.commands;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.match;
using solnerex.core.match.commands;
using UnityEngine;
using hydra.match;
using hydra.match.effects;
using hydra.match.messages;

public class DeployEffectCommand : SequenceEffect<SummonEffect>
{
	private readonly SummonEffect effect;
    private readonly HydraMatchData match;
    private PreloadAudio preload;

    [MessageCommandConstructorAttribute]
	public DeployEffectCommand(SummonEffect effect) : base(effect)
    {
        // The match is read at construction, so the data provider must already hold a
        // HydraMatchData when the command is built.
        match = DataProvider.Get<HydraMatchData>();
        this.effect = effect;
    }

	protected override IEnumerator execute()
	{
		EntityComponent entity = null;
        if (!match.Entities.All.TryGetValue(effect.Source, out entity))
        {
            Debug.LogWarning("Entity " + effect.Source + " does not exist in all entities, ignoring deploy effect.");
            yield break;
        }

        preload = new PreloadAudio(effect.soundFX);
        CommandUtil.Execute(preload);

        while (!preload.Completed)
            yield return null;

		MatchEffectConfig prefab = MatchEffects.GetConfig("trigger");

		var effectArea = new GameObject("deployEffect").AddComponent<MatchEffectsArea>();
		effectArea.Init(prefab, entity);

        yield return new WaitForSeconds(0.75f);
        
		effectArea.Play(null);

        AudioUtil.Play(effect.soundFX);
        
		// Execute returns right after queuing the cleanup and does not wait for the effect to
		// finish.
		CommandUtil.Execute(new DestroyEffectOnComplete(effectArea));

	}
}

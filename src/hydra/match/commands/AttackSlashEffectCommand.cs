/*
 * Plays a strike effect on one side of a fight after a delay. A return strike uses the fixed
 * return-strike delay and targets the attacker. A normal strike uses combatData's
 * StrikeEffectDelay and targets the defender. The effect is placed at that card's transform from
 * the given snapshot map. The command waits until the effect completes, then passes it to
 * DestroyEffectOnComplete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement.configData;
using hydra.match.effects;

namespace hydra.match.commands
{
	public class AttackSlashEffectCommand : Command
	{
        private readonly CombatEffectData combatData;        
        private readonly bool isReturnStrike;
		private readonly MatchEffectConfig prefab;
		private readonly IDictionary<DataComposition, VisibilityConfiguration> map;

		public AttackSlashEffectCommand(IDictionary<DataComposition, VisibilityConfiguration> map, CombatEffectData combatData, bool isReturnStrike, MatchEffectConfig prefab)
		{
			this.map = map;
            this.combatData = combatData;
            this.isReturnStrike = isReturnStrike;
			this.prefab = prefab;
		}

		protected override IEnumerator execute()
		{
		    float strikeDelay = float.NaN;
		    if (isReturnStrike)
		    {
		        strikeDelay = AttackDelays.GetDelay(AttackDelays.DelayType.ReturnStrikeEffect);
		    }
		    else
		    {
		        // StrikeEffectDelay is only set when CombatEffectData.AttackSound is read.
		        // SerialAttackCommand reads AttackSound while building its hit sound, before this
		        // command runs.
		        strikeDelay = combatData.StrikeEffectDelay;
		    }

			yield return new WaitForSeconds(strikeDelay);
            
            string effectName = isReturnStrike ? "strikeEffectReturn" : "strikeEffect";
			var effect = new GameObject(effectName).AddComponent<MatchEffectsArea>();

            var card = isReturnStrike ? combatData.AttackerEntity : combatData.DefenderEntity;
			
			effect.Init(prefab, card);
			// The map must hold an entry for the chosen card, because its transform overrides the
			// effect's placement.
			effect.AddOverrideTransformPair(card, map[card].Transform);
			effect.Play(null);

			while (!effect.Completed)
			{
				yield return null;
			}

			Finder.FindOrThrow<CommandExecutor>().Execute(new DestroyEffectOnComplete(effect));
		}
	}
}

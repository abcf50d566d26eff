/*
 * Runs one whole attack as a coroutine. It samples card transforms to find the approach path and
 * its direction, then starts three things in parallel: the approach animation, the hit sound and,
 * unless the defender dies, the strike effect. An arena cheer may play first. After the approach,
 * it starts the damage sequences, shakes the camera and runs the attribute mods in order. It then
 * records attack results and plays deaths. If the attacker survives, it moves back. The command
 * ends only when both damage sequences have completed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cardinal.adventure;
using cardinal.match.commands;
using cardinal.src.audio;
using cardinal.src.audio.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.providers;
using hydra.enums;
using UnityEngine;
using hydra.match;
using hydra.match.effects;
using cardinal.src.match.commands.misc;
using ExecuteParallel = solnerex.core.commands.ExecuteParallel;
using ExecuteSerial = solnerex.core.commands.ExecuteSerial;
using Noop = solnerex.core.commands.Noop;

namespace hydra.match.commands
{  
    public class SerialAttackCommand : Command
    {
        private readonly CombatEffectData combatData;
        private PreloadAudio preload;
        private PlaySFX playSFX;
        /// <summary>
        /// The cheer plays when attacker strength reaches this value. Strength 8 cheers and 7 does
        /// not.
        /// </summary>
        private int crowdAudioStrengthThreshold = 8;

        public SerialAttackCommand(CombatEffectData combatData)
        {
            this.combatData = combatData;
        }

        protected override IEnumerator execute()
		{
            CommandExecutor executor = Finder.FindOrThrow<CommandExecutor>();
            var initial = SampleUtil.GetCards(MatchCardLayer.GameplayAnimation);
            var startPoint = initial[combatData.AttackerEntity.Composition].Transform;
            var endPoint = initial[combatData.DefenderEntity.Composition].Transform;
            // The approach target is shifted by the offset that CombatEffectData.Initialize chose
            // for the attacking player.
            endPoint.position += combatData.DefenderOffset;
            // The horizontal direction picks the left or right curve and strike configs.
            bool movingLeft = startPoint.position.x > endPoint.position.x;

            var attackCurve = new AttackCurve(combatData, movingLeft);
            var attackStrike = new AttackStrike(combatData, movingLeft);
            
            // KillingBlow decides whether the forward slash is skipped and whether death commands
            // are built.
            bool defenderDies = combatData.DamageToDefender != null && combatData.DamageToDefender.KillingBlow;
            bool attackerDies = combatData.DamageToAttacker != null && combatData.DamageToAttacker.KillingBlow;

            // No previous animation is passed, and the default attack distance sets the approach
            // speed.
            AttackAnimationCommand animIn = new AttackAnimationCommand(combatData.AttackerEntity, startPoint, endPoint, attackCurve.CurveIn, null, CardAnimations.Get().GetDefaultAttackDistance(combatData));
            // Reading AttackSound also sets StrikeEffectDelay, which the forward slash reads when
            // it executes.
            PlaySoundCommand playHitSound = new PlaySoundCommand(combatData.AttackSound);

            MatchModel matchModel = DataProvider.Get<MatchModel>();
            bool shouldPlayArenaVO = matchModel.MatchType == MatchType.SoloDraft || matchModel.MatchType == MatchType.PvPDraft;
            // A missing strength value counts as 0, so it never triggers the cheer.
            if (shouldPlayArenaVO && combatData.AttackerEntity.GetOne<HydraStrength>().Value.GetValueOrDefault() >= crowdAudioStrengthThreshold)
            {
              string sfxToPlay = "Arena/cheer-8damage";
                AdventureModes? arenaMode = Finder.FindOrThrow<HydraMatchData>().Options.ArenaMode;
              // In Chaos arena mode, the cheer name gets a "Chaos_" prefix.
              if (arenaMode == AdventureModes.Chaos) sfxToPlay = "Chaos_" + sfxToPlay;

              preload = new PreloadAudio(sfxToPlay);
              CommandUtil.Execute(preload);

              // The attack itself waits here until the cheer audio has loaded.
              while (!preload.Completed)
                yield return null;

              playSFX = new PlaySFX(sfxToPlay);
              Finder.FindOrThrow<CommandExecutor>().Execute(playSFX);
            }

            // A dying defender gets no slash; a Noop takes its place in the parallel group.
            Command slash = !defenderDies ? new AttackSlashEffectCommand(initial, combatData, false, attackStrike.StrikeEffect) : new Noop();
            executor.Execute(new ExecuteParallel(animIn, playHitSound, slash));

            // Only the approach animation is waited on, not the sound or the slash.
            while (!animIn.Completed)
            {
                yield return null;
            }

            if (combatData.DamageToDefender != null || combatData.DamageToAttacker != null)
            {
                Command returnDamageCmd = null;

                if (combatData.DamageToAttacker != null)
                {
                    // Damage to the attacker starts after the return-strike delay. The return
                    // slash runs alongside it, but only when that damage is nonzero and the
                    // attacker survives.
                    returnDamageCmd = new ExecuteSerial(new DelayCommand(combatData.ReturnStrikeEffectDelay), combatData.DamageToAttacker);

                    if (combatData.DamageToAttacker.DamageAmount != 0 && !attackerDies)
                    {
                        var returnSlash = new AttackSlashEffectCommand(initial, combatData, true, attackStrike.ReturnStrikeEffect);
                        returnDamageCmd = new ExecuteParallel(returnDamageCmd, returnSlash);
                    }
                }

                if (combatData.DamageToDefender != null)
                {
                    // With both damages and a surviving attacker, the result is
                    // Parallel(Parallel(Serial(Delay, DamageToAttacker), returnSlash),
                    // DamageToDefender).
                    if (returnDamageCmd == null)
                    {
                        returnDamageCmd = combatData.DamageToDefender;
                    }
                    else
                    {
                        returnDamageCmd = new ExecuteParallel(returnDamageCmd, combatData.DamageToDefender);
                    }
                }

                // The damage runs in the background; the loops at the end wait for it to finish.
                executor.Execute(returnDamageCmd);
            }

            if (combatData != null && combatData.DamageToDefender != null)
            {
                // The shake strength is the defender's damage amount.
                executor.Execute(new ShakeCameraCommand(combatData.DamageToDefender.DamageAmount));
            }

            
            var mods = new ExecuteSerial(combatData.AttackAttributeMods);
            // Each mod is stepped inside this coroutine, so all of them finish before the attack
            // flags are set.
            while (mods.MoveNext())
            {
                yield return mods.Current;
            }

            combatData.AttackerEntity.GetOne<AttackData>().DidAttack = true;

            AttackData defendAttack;
            if (combatData.DefenderEntity.TryGetOne(out defendAttack))
            {
                // Hit becomes null when the defender takes no damage.
                defendAttack.Hit = combatData.DamageToDefender == null ? null : combatData.DamageToDefender.DamageAmount;
            }
            
            var deaths = new List<CardDeathCommand>();
            // Player defenders never get a card death command.
            if (defenderDies && !combatData.DefenderEntity.IsPlayer())
            {
                deaths.Add(new CardDeathCommand(new PredictDeath(combatData.DefenderEntity.EntityID), combatData.DamageToDefender.DeadlyKillingBlow));
            }

            // When the attacker dies, both deaths run through PredictMultiDeath and there is no
            // return move.
            if (attackerDies)
            {
                deaths.Add(new CardDeathCommand(new PredictDeath(combatData.AttackerEntity.EntityID), combatData.DamageToAttacker.DeadlyKillingBlow));

                var predict = new PredictMultiDeath(deaths);
                foreach (var step in predict)
                {
                    yield return step;
                }

                Object.Destroy(animIn.pathAnimator.gameObject);
            }
            else
            {
                initial = SampleUtil.GetCards(MatchCardLayer.GameplayAnimation);//render stack creation is asynch so we need update the position
                var command = new ExecuteParallel(deaths.Cast<Command>());
                foreach (var step in command)
                {
                    yield return step;
                }

                // The approach animator is kept until the defender's death has run, then destroyed
                // just before the return move.
                Object.Destroy(animIn.pathAnimator.gameObject);

                // The return move starts from the refreshed positions and follows the outgoing
                // curve. The lane must be idle before the command continues.
                CardPathsAnimation moveAnim = CardAnimations.Get().GetMoveAnimation(MatchCardLayer.GameplayAnimation, initial, combatData.AttackerEntity, attackCurve.CurveOut);
                Command moveCmd = new PlayCardAnimation(moveAnim);
                var serialOut = new ExecuteSerial(moveCmd, new WaitForLaneIdle());
                while (serialOut.MoveNext())
                {
                    yield return serialOut.Current;
                }
            }

            // These loops keep the command open until both damage sequences have completed.
            while (combatData.DamageToDefender != null && !combatData.DamageToDefender.Completed)
            {
                yield return null;
            }

            while (combatData.DamageToAttacker != null && !combatData.DamageToAttacker.Completed)
            {
                yield return null;
            }
        }      
    }
}

/*
 * Plays the visuals and sounds of a resolved ability from a match message. DisplayAbilityCommand
 * makes one DisplayAbilityNode per ability entry, pairing it by index with a target list and an
 * optional sound set, and runs all nodes in parallel. Each node runs three stages in series: cast
 * effects on the source, projectiles from the source to each target, and resolve effects on each
 * target. Each stage's sounds fire when a step counter reaches that stage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cardinal.attributes;
using solnerex.core.commands;
using hydra.match.messages;
using cardinal.src.match.effects;
using solnerex.core.match.commands;
using solnerex.core.match;

namespace hydra.match.commands
{
    public class DisplayAbilityCommand : SequenceEffect<DisplayAbilityEffect>
    {
        public readonly DisplayAbilityEffect effects;

        [solnerex.core.match.commands.MessageCommandConstructor]
        public DisplayAbilityCommand(DisplayAbilityEffect effects) : base(effects)
        {
            this.effects = effects;
        }

        protected override IEnumerator execute()
        {
            List<Command> cmds = new List<Command>();
            if(effects == null)
            {
                Debug.LogError("effects is null!");
            }

            if(effects.AbilityEffects == null)
            {
                Debug.LogError("ability effects is null");
            }

            // Targets and AbilitySounds are read at the same index as AbilityEffects; sounds are
            // optional, and a null or shorter sound array just leaves the later entries silent.
            for (int i = 0; i < effects.AbilityEffects.Length; i++)
            {
                AbilityEffects effects = this.effects.AbilityEffects[i];
                EntityListTargetResponse targets = this.effects.Targets[i];

                AbilitySoundEffects sounds = null;
                if(this.effects.AbilitySounds != null && this.effects.AbilitySounds.Length > i)
                {
                    sounds = this.effects.AbilitySounds[i];
                }

                DisplayAbilityNode displayEffect = new DisplayAbilityNode(this.effects.EntityID, targets, effects, sounds);
                cmds.Add(displayEffect);
            }

            // The parallel command is stepped by hand so each value it yields passes up to this
            // command's runner.
            ExecuteParallel parallel = new ExecuteParallel(cmds);

            while (parallel.MoveNext())
            {
                yield return parallel.Current;
            }
        }
    }

    public class DisplayAbilityNode : Command
    {
        private readonly EntityID sourceID;
        private EntityID[] targets;
        private readonly AbilityEffects effects;
        private readonly AbilitySoundEffects soundEffects;

        private PlaySFX projectileSound;
        private PlaySFX onHitSound;
        private PlaySFX initiationSound;

        /// <summary>
        /// Cast effects with these names are logged and skipped, but the same ability's projectile
        /// and resolve effects still play.
        /// </summary>
        private readonly string[] blackListedEffects = new string[]
        {
            "Bad_Source",
            "Good_Source",
            "Fire_Source"
        };

        public DisplayAbilityNode(EntityID sourceID, EntityListTargetResponse targets, AbilityEffects effects, AbilitySoundEffects soundEffects)
        {
            this.sourceID = sourceID;
            this.targets = targets.EntityList;
            this.effects = effects;
            this.soundEffects = soundEffects;
        }

        /// <summary>
        /// Built without sounds, so soundEffects stays null and every sound branch below is
        /// skipped.
        /// </summary>
        public DisplayAbilityNode(EntityID sourceID, AbilityEffects effects, params EntityID[] targets)
        {
            this.sourceID = sourceID;
            this.targets = targets;
            this.effects = effects;
        }

        protected override IEnumerator execute()
        {
            var match = HydraMatchData.Find();
            
            EntityComponent source = match.Entities.All[this.sourceID];
            var initiationEffects = new List<Command>();
            var initiationSounds = new List<Command>(); 

            var projectileCmds = new List<Command>();
            var projectileSounds = new List<Command>();
            var onHitCmds = new List<Command>();
            var onHitSounds = new List<Command>();

            // An effect name whose config lookup returns null is skipped with no message, unlike a
            // blacklisted one.
            if (!string.IsNullOrEmpty(effects.CastEffect))
            {
                var config = MatchEffects.GetConfig(effects.CastEffect);

                if (config != null)
                {
                    if ( blackListedEffects.Contains(effects.CastEffect))
                    {
                        Debug.LogWarning(string.Format("Surpressing blacklisted CastEffect {0}.", effects.CastEffect));
                    }
                    else
                    {
                        initiationEffects.Add(new cardinal.src.match.effects.PlayMatchEffect(config, source));
                    }
                }
            }
            if (soundEffects != null && !string.IsNullOrEmpty(soundEffects.InitiationSound))
            {
                initiationSound = new PlaySFX(soundEffects.InitiationSound, false);
                initiationSounds.Add(initiationSound);
            }

            // Every target must be a known entity; one unknown ID throws KeyNotFoundException
            // before any stage plays. Each target gets its own projectile and resolve effect, so
            // three targets give up to three of each.
            foreach (EntityID entityId in targets)
            {
                EntityComponent target;
                if (!match.Entities.All.TryGetValue(entityId, out target))
                {
                    throw new System.Collections.Generic.KeyNotFoundException(string.Format("Target entity {0} not found.", entityId));
                }

                if (!string.IsNullOrEmpty(effects.ProjectileEffect))
                {
                    var config = MatchEffects.GetConfig(effects.ProjectileEffect);
                    
                    if(config != null)
                    {
                        projectileCmds.Add(new FireProjectileCommand(config, source, target));
                    }
                }
                

                if(!string.IsNullOrEmpty(effects.ResolveEffect))
                {
                    var config = MatchEffects.GetConfig(effects.ResolveEffect);

                    if(config != null)
                    {
                        onHitCmds.Add(new cardinal.src.match.effects.PlayMatchEffect(config, target));
                    }
                }
            }

            // Projectile and resolve sounds are added once per ability, not once per target.
            if(soundEffects != null)
            {
                if (!string.IsNullOrEmpty(soundEffects.ProjectileSound))
                {
                    projectileSound = new PlaySFX(soundEffects.ProjectileSound, false);
                    projectileSounds.Add(projectileSound);
                }

                if (!string.IsNullOrEmpty(soundEffects.ResolveSound))
                {
                    onHitSound = new PlaySFX(soundEffects.ResolveSound, false);
                    onHitSounds.Add(onHitSound);
                }
            }

            // The three stages run one after another, and the commands within a stage run in
            // parallel.
            IList<System.Collections.IEnumerator> serialEffects = new List<System.Collections.IEnumerator>();
            serialEffects.Add(new ExecuteParallel(initiationEffects));
            serialEffects.Add(new ExecuteParallel(projectileCmds));
            serialEffects.Add(new ExecuteParallel(onHitCmds));

            ExecuteSerial cmd = new ExecuteSerial(serialEffects);


            // i counts the values the serial runner yields and starts a stage's sounds when it
            // equals the number of commands before that stage. With 1 cast effect and 2
            // projectiles, cast sounds play at step 0, projectile sounds at step 1 and hit sounds
            // at step 3. With no cast effects, cast and projectile sounds both play at step 0. If
            // the runner yields nothing, no sound plays.
            int i = 0;
            while (cmd.MoveNext())
            {
                if(i == 0)
                {
                    playSoundEffectList(initiationSounds);
                }
                if (i == initiationEffects.Count)
                {
                    playSoundEffectList(projectileSounds);
                }
                if(i == initiationEffects.Count + projectileCmds.Count)
                {
                    playSoundEffectList(onHitSounds);
                }

                yield return cmd.Current;
                i++;
            }
        }

        /// <summary>
        /// The value returned by CommandUtil.Execute is not yielded, so this method never waits for
        /// a sound.
        /// </summary>
        private void playSoundEffectList(List<Command> sfxList)
        {
            for (int i = 0; i < sfxList.Count; i++)
            {
                CommandUtil.Execute(sfxList[i]);
            }
        }
    }
}

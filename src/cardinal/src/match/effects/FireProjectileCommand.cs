/*
 * Flies a visual effect from a source card to a target card over the length of an animation clip.
 * It reads card positions from the gameplay animation layer and builds a path animator between
 * them. It then moves an instance of the effect prefab along that path once per frame. Finally it
 * queues separate commands that destroy the effect instance and the path object.
 */
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.animation.paths;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.rendererManagement.configData;
using hydra.match;
using hydra.match.effects;
using UnityEngine;

namespace cardinal.src.match.effects
{
    public class FireProjectileCommand : Command
    {
        private readonly MatchEffectConfig prefab;
        private readonly EntityComponent sourceEntity;
        private readonly EntityComponent targetEntity;
 
        public FireProjectileCommand(MatchEffectConfig prefab, EntityComponent sourceEntity, EntityComponent targetEntity)
        {
            this.prefab = prefab;
            this.sourceEntity = sourceEntity;
            this.targetEntity = targetEntity;
        }
 
        
        protected override IEnumerator execute()
        {
            var initial = SampleUtil.GetCards(MatchCardLayer.GameplayAnimation);
            bool targetIsPlayArea = EntityUtil.IsPlayArea(targetEntity);
            VisibilityConfiguration source;
            if (!initial.TryGetValue(sourceEntity, out source))
            {
                // The source card must have position data. Without it the command throws before
                // anything is created.
                throw new KeyNotFoundException($"Projectile source {sourceEntity.EntityID} has no position data.");
            }
            VisibilityConfiguration target;
            // A target without position data is accepted only when it is a play area. In that case
            // target stays unset and is not read below.
            if (!initial.TryGetValue(targetEntity, out target) && !targetIsPlayArea)
            {
                throw new KeyNotFoundException($"Projectile target {targetEntity.EntityID} has no position data.");
            }
            GlobalTransform start = source.Transform;
            // For a play-area target the path ends at the source's own transform, so start and end
            // are the same point.
            GlobalTransform end = targetIsPlayArea ? source.Transform : target.Transform;
            AnimationClip clip = null;
            ProjectileCurve pCurve = prefab.GetComponent<ProjectileCurve>();
            if (pCurve != null)
            {
                clip = pCurve.Curve;
            }
 
            // The clip comes from the prefab's ProjectileCurve when it has one with a clip.
            // Otherwise it comes from the shared default projectile clip, with a warning.
            if (clip == null)
            {
                Debug.LogWarning("Using default projectile curve for " + prefab.name);
                clip = CardAnimations.Get().Projectile;
            }
            PathAnimator anim = CardAnimatorFactory.Get(prefab.name, start, end, clip);
 
            MatchEffectConfig fxInstance = Object.Instantiate(prefab);
            Transform fxTransform = fxInstance.transform;
 
            float startTime = Time.time; 
            while (Time.time < startTime + clip.length)
            {
                // elapsed is normalised to the clip length. For example, 0.3 s into a 1.2 s clip
                // gives 0.25. The loop exits once the full length has passed, so the last sample
                // taken is just under 1.
                float elapsed = (Time.time - startTime)/clip.length;
                GlobalTransform animTransform = anim.GetTransformAtTime(elapsed);
                // LookAt effects take only their position from the path and turn to face the end
                // point. Other effects take the whole sampled transform.
                if (fxInstance.LookAt)
                {
                    fxTransform.position = animTransform.position;
                    fxTransform.LookAt(end.position);
                }
                else
                {
                    animTransform.ApplyToTransform(fxTransform);
                }
                yield return null;
            }
 
            // The effect instance is removed after 0.1 s and the path animator after 1 s. Both are
            // queued as commands, so this command ends immediately.
            Finder.FindOrThrow<CommandExecutor>().Execute(new DestroyAfterDelay(fxInstance.gameObject, .1f));
            Finder.FindOrThrow<CommandExecutor>().Execute(new DestroyAfterDelay(anim.gameObject, 1f));
        }
    }
}

/*
 * Plays a named match effect from a source entity. It creates a new GameObject with a
 * MatchEffectsArea and initialises it with the effect's config and the entity's composition. It
 * then waits each frame until the area reports completion and hands the area to a separate command
 * for destruction.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match;
using hydra.match;
using hydra.match.effects;
using UnityEngine;

namespace cardinal.src.match.globals.commands
{
    public class PlayGlobalEffect : Command
    {
        private readonly EntityID source;
        private readonly string projectileName;
 
        public PlayGlobalEffect(EntityID source, GlobalEffects.Area area, string projectileName, string effectName)
        {
            this.source = source;
            this.projectileName = projectileName;
        }
        
        protected override IEnumerator execute()
        {
            HydraMatchData match = HydraMatchData.Find();
            // The source is looked up among all match entities by ID, using the indexer.
            var entity = match.Entities.All[source];
            var fxAnim = new GameObject("projectileVFX").AddComponent<MatchEffectsArea>();
            var prefab = MatchEffects.GetConfig(projectileName);
            fxAnim.Init(prefab, entity.Composition);
            fxAnim.Play(null);
            // Completion is polled once per frame. The area is handed off for destruction only
            // after it reports Completed.
            while(!fxAnim.Completed)
            {
                yield return null;
            }
            Finder.FindOrThrow<CommandExecutor>().Execute(new DestroyEffectOnComplete(fxAnim));
        }
    }
}

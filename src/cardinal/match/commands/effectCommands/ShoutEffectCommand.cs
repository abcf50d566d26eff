/*
 * Plays a named shout animation at the effect's level. The sequence is held only until the shout's
 * animation sends "Unblock"; the instance is destroyed later, separately, when it sends "Destroy".
 */
using System.Collections;
using cardinal.match.messages.effects;
using cardinal.src.prefabs.tagModules;
using solnerex.core.commands;
using solnerex.core.animation;
using solnerex.core.match.commands;
using UnityEngine;

namespace cardinal.match.commands.effectCommands
{
    public class ShoutEffectCommand : SequenceEffect<ShoutEffect>
    {
        [MessageCommandConstructor]
        public ShoutEffectCommand(ShoutEffect effect) : base(effect)
        {
        }

        protected override IEnumerator execute()
        {
            var prefab = MatchEffects.GetShout(TagContext.Default, Effect.ShoutName);
            var instance = GameObjectUtil.Instantiate(prefab);
            var signal = instance .GetComponent<AnimationSignal>();
            var blocking = signal.GetWaitForSignal("Unblock");
            // This is started here rather than yielded, so the destruction can happen after this
            // command has already finished.
            signal.GetWaitForSignal("Destroy").Then(() => { Object.Destroy(instance.gameObject); }).Execute();
            instance.SetInteger("Level", Effect.Level);

            while (blocking.MoveNext())
                yield return blocking.Current;
        }
    }
}

using System.Collections;

using solnerex.core.commands;

namespace solnerex.core.match.sequence.dataEffects
{
    /// <summary>
    /// A keyed value that a sequence carries for its own use; running it does nothing, the
    /// sequence reads it by its key.
    /// </summary>
    public class KeyValueDataEffectCommand<T> : Command
    {
        public readonly string Key;
        public readonly T Value;

        public KeyValueDataEffectCommand(string key, T value)
        {
            Key = key;
            Value = value;
        }

        protected override IEnumerator execute()
        {
            yield break;
        }
    }
}

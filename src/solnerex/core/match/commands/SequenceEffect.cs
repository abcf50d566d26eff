using solnerex.core.commands;

namespace solnerex.core.match.commands
{
    /// <summary>
    /// A command played for one effect message of a sequence; the subclass's
    /// MessageCommandConstructor takes the effect, and execute plays it.
    /// </summary>
    public abstract class SequenceEffect<T> : Command where T : EffectMessage
    {
        public readonly T Effect;

        protected SequenceEffect(T effect)
        {
            Effect = effect;
        }
    }
}

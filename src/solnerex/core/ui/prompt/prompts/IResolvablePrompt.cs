/*
 * Prompts with a typed result. The resolvable form adds Resolve, which takes that result.
 */
namespace solnerex.core.ui.prompt.prompts
{
    public interface IPrompt<TResult> : IPrompt
    {
        TResult Result { get; }
    }

    public interface IResolvablePrompt<TResult> : IPrompt<TResult>
    {
        void Resolve(TResult result);
    }
}

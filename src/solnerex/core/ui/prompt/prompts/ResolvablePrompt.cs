namespace solnerex.core.ui.prompt.prompts
{
    /// <summary>
    /// A prompt which can be resolved using some method. Such methods are
    /// defined in derived classes.
    /// </summary>
    public class ResolvablePrompt<TResult> : IResolvablePrompt<TResult>
    {
        public ResolvablePrompt()
        {
        }

        public bool Resolved {
            get;

            private set;
        }

        public TResult Result {
            get;

            private set;
        }

        /// <summary>
        /// Public entry point; derived classes change resolution behaviour by overriding resolve
        /// rather than this method.
        /// </summary>
        public void Resolve(TResult result)
        {
            resolve(result);
        }

        protected virtual void resolve(TResult result)
        {
            // Result is stored before Resolved is set, so a reader that sees Resolved true also
            // finds the result in place.
            Result = result;
            Resolved = true;
        }
    }

}

/*
 * Command that sets a boolean animator parameter to state, yields every step of the wrapped
 * enumerator, then sets the parameter to the opposite value and copies the inner IFailable status,
 * if there is one. Status stays NONE until the wrapped command finishes.
 */
using System.Collections;
using UnityEngine;

namespace solnerex.core.commands
{
    public class WithAnimationParameter<T> : Command, IFailable where T : IEnumerator
    {
        public readonly T Command;
        readonly Animator animator;
        readonly bool state;
        readonly string parameter;
        ErrorInfo status = ErrorInfo.NONE;

        public WithAnimationParameter(T command, Animator animator, string parameter, bool state)
        {
            Command = command;
            this.animator = animator;
            this.parameter = parameter;
            this.state = state;
        }

        protected override IEnumerator execute()
        {
            animator.SetBool(parameter, state);
            
            while (Command.MoveNext()) yield return Command.Current;

            // Reached only if the inner enumerator runs to its end; Unity's == null also counts a
            // destroyed Animator as null.
            if (animator != null) animator.SetBool(parameter, !state);
            
            IFailable failableCommand = Command as IFailable;
            if (failableCommand != null) status = failableCommand.Status();
        }

        public ErrorInfo Status()
        {
            return status;
        }
    }
}

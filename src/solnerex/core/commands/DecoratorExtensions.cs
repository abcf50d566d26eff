/*
 * Extension methods that compose command enumerators into larger commands. They scope a blocking
 * input context around a command, wrap commands in exception handling, chain a follow-up after
 * success (ThenMaybe) or a fallback after failure (OrElse, OrHandleError), and attach validators.
 * Each branching method first passes its source through WithExceptionHandling. It then builds a
 * FailableEither from that wrapped command and two factory lambdas, so any status given to a
 * fallback is read from the wrapped command. Every combinator takes and returns IEnumerator or
 * IFailable, so calls chain fluently.
 */
namespace solnerex.core.commands
{
    using System;
    using System.Collections;
    using System.Linq;
    using UnityEngine.EventSystems;
    using solnerex.core.input.context;

    public static class DecoratorExtensions
    {
        /// <summary>
        /// Because this is an iterator, the context is pushed on the first MoveNext, not when the
        /// method is called. The finally block removes that same instance when the inner command
        /// finishes, throws, or the enumerator is disposed early.
        /// </summary>
        public static IEnumerator WithBlockingInputContext(this IEnumerator innerCommand)
        {
            // Empty selectables and actions with suppressGlobalInput set build the same shape as
            // InputContext.GetBlockingInputContext.
            var blockingInputContext = new InputContext(Enumerable.Empty<UnityEngine.UI.Selectable>(), Enumerable.Empty<UnityEngine.UI.Selectable>(), Enumerable.Empty<InputAction>(), suppressGlobalInput: true);
            EventSystem.current.GetComponent<InputContextManager>().PushContext(blockingInputContext);
            try
            {
                foreach (var command in innerCommand.AsCommand())
                {
                    yield return command;
                }
            }
            finally
            {
                // EventSystem.current is looked up again rather than reused, so removal goes
                // through whichever event system is current when the command ends.
                EventSystem.current.GetComponent<InputContextManager>().RemoveContext(blockingInputContext);
            }
        }

        public static InterruptCommandOnAction WithInterruptOnAction(this IEnumerator interruptable, Func<bool> shouldInterrupt)
        {
            return new InterruptCommandOnAction(interruptable, shouldInterrupt);
        }

        public static IFailable WithExceptionHandling(this IEnumerator command)
        {
            return new ExceptionHandledCommand(command);
        }

        /// <summary>
        /// The follow-up and the fallback are passed as lambdas, so the follow-up is constructed
        /// and the status is read only when FailableEither invokes them, not when the chain is
        /// built.
        /// </summary>
        public static IFailable ThenMaybe(this IFailable command, Action then)
        {
            IFailable safeCommand = command.WithExceptionHandling();
            return new FailableEither(
                safeCommand,
                then: () => new AtomicAction(then).Validate(_ => ErrorInfo.NONE),
                orElse: () => new FallThroughCommand(safeCommand.Status()));
        }

        public static IFailable ThenMaybe(this IFailable command, IEnumerator then)
        {
            IFailable safeCommand = command.WithExceptionHandling();
            return new FailableEither(
                safeCommand,
                then: () => then.Validate(_ => ErrorInfo.NONE),
                orElse: () => new FallThroughCommand(safeCommand.Status()));
        }

        /// <summary>
        /// The ready IFailable follow-up is used as given, without the NONE validator that the
        /// Action and IEnumerator overloads add.
        /// </summary>
        public static IFailable ThenMaybe(this IFailable command, IFailable then)
        {
            IFailable safeCommand = command.WithExceptionHandling();
            return new FailableEither(
                safeCommand,
                then: () => then,
                orElse: () => new FallThroughCommand(safeCommand.Status()));
        }

        /// <summary>
        /// The callback receives the original typed command, not the exception-handling wrapper, so
        /// it can use members of T.
        /// </summary>
        public static IFailable ThenMaybe<T>(this T command, Action<T> then) where T : IFailable
        {
            IFailable safeCommand = command.WithExceptionHandling();
            return new FailableEither(
                safeCommand,
                then: () => new AtomicAction(() => then(command)).Validate(_ => ErrorInfo.NONE),
                orElse: () => new FallThroughCommand(safeCommand.Status()));
        }

        public static IFailable ThenMaybe<T>(this T command, Func<T, IEnumerator> then) where T : IFailable
        {
            IFailable safeCommand = command.WithExceptionHandling();
            return new FailableEither(
                safeCommand,
                then: () => then(command).Validate(_ => ErrorInfo.NONE),
                orElse: () => new FallThroughCommand(safeCommand.Status()));
        }

        public static IFailable ThenMaybe<T>(this T command, Func<T, IFailable> then) where T : IFailable
        {
            IFailable safeCommand = command.WithExceptionHandling();
            return new FailableEither(
                safeCommand,
                then: () => then(command),
                orElse: () => new FallThroughCommand(safeCommand.Status()));
        }

        /// <summary>
        /// Each fallback in these three overloads ignores the incoming ErrorInfo. Each forwards to
        /// one of the ErrorInfo-taking OrElse overloads below, which do the exception wrapping.
        /// </summary>
        public static IFailable OrElse(this IFailable command, Action orElse)
        {
            return command.OrElse(_ => new AtomicAction(orElse).Validate(__ => ErrorInfo.NONE));
        }

        public static IFailable OrElse(this IFailable command, IEnumerator orElse)
        {
            return command.OrElse(_ => orElse.Validate(__ => ErrorInfo.NONE));
        }

        public static IFailable OrElse(this IFailable command, IFailable orElse)
        {
            return command.OrElse(_ => orElse.Validate(__ => ErrorInfo.NONE));
        }

        /// <summary>
        /// On success the then branch is a FallThroughCommand carrying ErrorInfo.NONE. On failure,
        /// orFail receives the wrapped command's status inside an AtomicAction validated with NONE.
        /// </summary>
        public static IFailable OrElse(this IFailable command, Action<ErrorInfo> orFail)
        {
            IFailable safeCommand = command.WithExceptionHandling();
            return new FailableEither(
                safeCommand,
                then: () => new FallThroughCommand(ErrorInfo.NONE),
                orElse: () => new AtomicAction(()
                        => orFail(safeCommand.Status()))
                    .Validate(_ => ErrorInfo.NONE));
        }

        /// <summary>
        /// Same shape as the OrElse overload that takes Action&lt;ErrorInfo&gt;, except that the
        /// status goes to handler.Handle.
        /// </summary>
        public static IFailable OrHandleError(this IFailable command, solnerex.core.errorInfo.IHandleErrorInfo handler)
        {
            IFailable safeCommand = command.WithExceptionHandling();
            return new FailableEither(
                safeCommand,
                then: () => new FallThroughCommand(ErrorInfo.NONE),
                orElse: () => new AtomicAction(()
                        => handler.Handle(safeCommand.Status()))
                    .Validate(_ => ErrorInfo.NONE));
        }

        public static IFailable OrElse(this IFailable command, Func<ErrorInfo, IEnumerator> orFail)
        {
            IFailable safeCommand = command.WithExceptionHandling();
            return new FailableEither(
                safeCommand,
                then: () => new FallThroughCommand(ErrorInfo.NONE),
                orElse: () => orFail(safeCommand.Status()).Validate(_ => ErrorInfo.NONE));
        }

        /// <summary>
        /// The IFailable produced by orFail is returned without the NONE validator that the other
        /// fallbacks add.
        /// </summary>
        public static IFailable OrElse(this IFailable command, Func<ErrorInfo, IFailable> orFail)
        {
            IFailable safeCommand = command.WithExceptionHandling();
            return new FailableEither(
                safeCommand,
                then: () => new FallThroughCommand(ErrorInfo.NONE),
                orElse: () => orFail(safeCommand.Status()));
        }

        public static Validator<T> Validate<T>(this T command, Func<T, ErrorInfo> validator) where T : IEnumerator
        {
            return new Validator<T>(command, validator);
        }

        /// <summary>
        /// Short-circuits: if the command has not succeeded, its own status is returned and
        /// validator is never called. A failed command therefore keeps its failure, and a succeeded
        /// one gets whatever validator returns.
        /// </summary>
        public static Validator<T> AndValidate<T>(this T command, Func<T, ErrorInfo> validator) where T : IFailable
        {
            return new Validator<T>(command, c =>
            {
                if (!c.Status().Succeeded)
                {
                    return c.Status();
                }
                else
                {
                    return validator(c);
                }
            });
        }
    }
}

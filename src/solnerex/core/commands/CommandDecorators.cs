using System;
using System.Collections;

namespace solnerex.core.commands
{
    /// <summary>
    /// Extension methods that wrap or chain commands.
    /// </summary>
    public static class CommandDecorators
    {
        /// <summary>
        /// The command itself when it already is one, else the enumerator wrapped as a command.
        /// </summary>
        public static Command AsCommand(this IEnumerator command)
        {
            return command as Command ?? new ExecuteEnumerator(command);
        }

        public static Command Then(this IEnumerator command, IEnumerator then)
        {
            return new ExecuteSerial(command, then);
        }

        public static Command Then(this IEnumerator command, Action then)
        {
            return new ExecuteSerial(command, new AtomicAction(then));
        }

        /// <summary>
        /// The action receives the finished command, so it can read its results.
        /// </summary>
        public static Command Then<T>(this T command, Action<T> then) where T : IEnumerator
        {
            return new ExecuteSerial(command, new AtomicAction<T>(then, command));
        }

        /// <summary>
        /// The next command is made from the finished command, once it has run.
        /// </summary>
        public static Command Then<T>(this T command, Func<T, IEnumerator> then) where T : IEnumerator
        {
            return new Either<T>(command, _ => true, then, null);
        }

        /// <summary>
        /// Runs then only if the finished command passes the decision.
        /// </summary>
        public static Command Then<T>(this T command, Func<T, bool> decision, IEnumerator then) where T : IEnumerator
        {
            return new Either<T>(command, decision, _ => then, _ => new Noop());
        }

        public static Command Then<T>(this T command, Func<T, bool> decision, Action then) where T : IEnumerator
        {
            return new Either<T>(command, decision, _ => new AtomicAction(then), _ => new Noop());
        }

        public static Command Then<T>(this T command, Func<T, bool> decision, Action<T> then) where T : IEnumerator
        {
            return new Either<T>(command, decision, c => new AtomicAction<T>(then, c), _ => new Noop());
        }

        public static InterruptableCommand WithInterrupt(this IEnumerator command)
        {
            return new InterruptableCommand(command);
        }

        /// <summary>
        /// Interrupts the command if it has not completed after the given seconds of unscaled time.
        /// </summary>
        public static IFailable InterruptAfter(this IEnumerator command, float seconds)
        {
            return new InterruptingCow(command as InterruptableCommand ?? command.WithInterrupt(), seconds);
        }

        public static WithAnimationParameter<T> WithAnimationParameter<T>(this T command, UnityEngine.Animator animator, string parameter, bool state) where T : IEnumerator
        {
            return new WithAnimationParameter<T>(command, animator, parameter, state);
        }

        public static AsyncCommand AsAsync(this Command command)
        {
            return new AsyncCommand(command);
        }

        public static Command WaitFor(this Command command)
        {
            return new WaitFor(command);
        }

        /// <summary>
        /// One command that starts all of these together and completes when every one has.
        /// </summary>
        public static Command Parallel(this System.Collections.Generic.IEnumerable<Command> commands)
        {
            return new ExecuteParallel(commands);
        }

        /// <summary>
        /// Waits the given seconds of scaled time, then runs the command.
        /// </summary>
        public static Command DelayFor(this IEnumerator command, float time)
        {
            return new DelayFor(command, time);
        }

        /// <summary>
        /// Once the command has run, runs one of two next commands, chosen from the finished
        /// command.
        /// </summary>
        public static Command ThenEither<T>(this T command, Func<T, bool> choose, IEnumerator ifTrue, IEnumerator ifFalse) where T : IEnumerator
        {
            return new Either<T>(command, choose, _ => ifTrue, _ => ifFalse);
        }

        /// <summary>
        /// Once the command has run, starts all of the next commands together and completes when
        /// every one has.
        /// </summary>
        public static Command ThenParallel(this IEnumerator command, params IEnumerator[] then)
        {
            return command.Then(new ExecuteParallel(Array.ConvertAll(then, AsCommand)));
        }
    }
}

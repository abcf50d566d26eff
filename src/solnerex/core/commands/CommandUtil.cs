using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace solnerex.core.commands {
    /// <summary>
    /// Extension methods for running a command in different ways
    /// </summary>
    public static class CommandUtil {

        /// <summary>
        /// Start Executing a command
        /// 
        /// The Unity Coroutine that is returned can be used to stop the 
        /// command, but as with any Unity Coroutine you must have a 
        /// reference to the MonoBehaviour that started the command in 
        /// order to call StopCoroutine.
        /// </summary>
        public static Coroutine Execute(this Command command) {
            return Finder.FindOrThrow<CommandExecutor>().Execute(command);
        }
        /// <summary>
        /// Start Executing a command
        /// 
        /// The Unity Coroutine that is returned can be used to stop the 
        /// command, but as with any Unity Coroutine you must have a 
        /// reference to the MonoBehaviour that started the command in 
        /// order to call StopCoroutine.
        /// </summary>
        public static Coroutine Execute(this IEnumerator command) {
            return Finder.FindOrThrow<CommandExecutor>().Execute(command);
        }
        /// <summary>
        /// Add a command to the command execution queue
        /// </summary>
        public static void Enqueue(this IEnumerator command) { 
            Enqueue(command.AsCommand());
        }
        /// <summary>
        /// Add a command to the command execution queue
        /// </summary>
        public static void Enqueue(this Command command) { 
            Finder.FindOrThrow<CommandQueue>().Enqueue(command);
        }
    }

    /// <summary>
    /// Calls one action with a fixed argument and completes in the same step.
    /// </summary>
    public class AtomicAction<T> : Command {

        readonly Action<T> _action;
        readonly T _command;

        public AtomicAction(Action<T> action, T command) {
            _action = action;
            _command = command;
        }

        protected override IEnumerator execute() {
            _action(_command);
            yield break;
        }

        public override string ToString() {
            // A null action throws here and in execute. The output names the method and its
            // declaring type.
            return string.Format("AtomicAction: {0} from {1}", _action.Method.Name, CoreUtils.GetTypeTree(_action.Method.DeclaringType));
        }
    }

    /// <summary>
    /// Do some function with no return values
    /// </summary>
    public class AtomicAction : Command {

        readonly Action _action;

        public AtomicAction(Action action) {
            _action = action;
        }
        protected override IEnumerator execute() {
            _action();
            yield break;
        }

        public override string ToString() {
            return string.Format("AtomicAction: {0} from {1}", _action.Method.Name, CoreUtils.GetTypeTree(_action.Method.DeclaringType));
        }
    }

    /// <summary>
    /// Specialty commands for making all the coroutines operate in a consistent manner.
    /// 
    /// For instance, we often want to wait some time before an action
    /// </summary>
    sealed class DelayFor : Command {
        private readonly IEnumerator delayed;
        private readonly float delayedFor;

        public DelayFor(IEnumerator otherCommand, float time) {
            delayed = otherCommand;
            delayedFor = time;
        }

        /// <summary>
        /// WaitForSeconds uses scaled time, so the delay stretches when Time.timeScale is lowered.
        /// </summary>
        protected override IEnumerator execute() {
            yield return new WaitForSeconds(delayedFor);

            while (delayed.MoveNext()) {
                yield return delayed.Current;
            }
        }
    }

    /// <summary>
    /// Runs the command to its end, then picks a follow-up based on its final state. Both
    /// generators receive the finished command.
    /// </summary>
    public class Either<T> : Command where T: IEnumerator {
        private readonly Func<T, bool> decision;
        private readonly T command;
        private readonly Func<T, IEnumerator> falseCommandGenerator;
        private readonly Func<T, IEnumerator> trueCommandGenerator;

        public Either(T command, Func<T,bool> decision, Func<T, IEnumerator> trueCommandGenerator, Func<T, IEnumerator> falseCommandGenerator) {
            this.decision = decision;
            this.command = command;
            this.trueCommandGenerator = trueCommandGenerator;
            this.falseCommandGenerator = falseCommandGenerator;
        }

        protected override IEnumerator execute() {
            while (command.MoveNext()) {
                yield return command.Current;
            }
            if(decision(command)) {
                IEnumerator trueCommand = trueCommandGenerator(command);
                while(trueCommand.MoveNext()) {
                    yield return trueCommand.Current;
                }
            } else {
                IEnumerator falseCommand = falseCommandGenerator(command);
                while(falseCommand.MoveNext()) {
                    yield return falseCommand.Current;
                }
            }
        }
    }

    /// <summary>
    /// Starts the wrapped command separately and interrupts it if it is still running once the
    /// given time has passed.
    /// </summary>
    sealed class InterruptingCow : Command, IFailable, IEnumerator {
        private readonly InterruptableCommand _toInterrupt;
        private readonly float _interruptAfter;
        
        public InterruptingCow(InterruptableCommand toInterrupt, float interruptAfter) : base() {
            _toInterrupt = toInterrupt;
            _interruptAfter = interruptAfter;
        }
    
        protected override IEnumerator execute() {
            _toInterrupt.Execute();
            // Unscaled time keeps pauses and slow motion from stretching the timeout.
            float endTime = Time.unscaledTime + _interruptAfter;
            while(!_toInterrupt.Completed) {
                if(Time.unscaledTime >= endTime) {
                    _toInterrupt.Interrupt();
                    // The interrupt ends this command at once, and Status then reports
                    // INTERRUPTED.
                    yield break;
                }
                yield return null;
            }
        }

        public ErrorInfo Status() {
            return _toInterrupt.Status();
        }
    }

    /// <summary>
    /// Stops stepping its inner enumerator once interrupted. The inner enumerator is told through
    /// IReceivesInterrupt if it implements it.
    /// </summary>
    public sealed class InterruptableCommand : Command, IInterruptable, IFailable, IEnumerator {
        private readonly IEnumerator _interruptable;

        public InterruptableCommand(IEnumerator interruptable) : base() {
            _interruptable = interruptable;
        }

        public bool Interrupted { get; private set; }

        
        protected override IEnumerator execute() {

            // Interrupted is checked before each step, so the inner enumerator is never advanced
            // after an interrupt.
            while(!Interrupted && _interruptable.MoveNext()) {
                yield return _interruptable.Current;
            }
        }

        public void Interrupt() {
            // Only the first interrupt of an unfinished command has any effect. Later calls, and
            // calls after completion, do nothing.
            if(!Interrupted && !Completed) {
                Interrupted = true;
                // Marking it completed lets WaitFor and similar pollers stop waiting right away.
                MarkCompleted();
                IReceivesInterrupt reactToInterrupt = _interruptable as IReceivesInterrupt;
                if(reactToInterrupt != null) {
                    reactToInterrupt.Interrupted();
                }
            }
        }

        public override string ToString() {
            return _interruptable == null ? base.ToString() : _interruptable.ToString();
        }


        /// <summary>
        /// An interruption takes precedence over any status the inner enumerator reports.
        /// </summary>
        public ErrorInfo Status() {
            ErrorInfo retVal = ErrorInfo.NONE;
            IFailable failable = _interruptable as IFailable;

            if(Interrupted) {
                retVal = ErrorInfo.INTERRUPTED;
            } else if(failable != null) {
                retVal = failable.Status();
            }

            return retVal;
        }
    }

    /// <summary>
    /// Starts the command and completes at once. AsyncCompleted follows the started command
    /// instead.
    /// </summary>
    public class AsyncCommand : Command {
        readonly Command command;

        public AsyncCommand(Command command) {
            this.command = command;
        }

        public bool AsyncCompleted {
            get { return command.Completed; }
        }

        protected override IEnumerator execute() {
            Finder.FindOrThrow<CommandExecutor>().Execute(command);
            yield break;
        }
    }

    /// <summary>
    /// Force a command to wait until another command has completed
    /// </summary>
    class WaitFor : Command {
        private readonly Command awaited;

        public WaitFor(Command otherCommand) {
            awaited = otherCommand;
        }

        protected override IEnumerator execute() {
            // Polls once per frame, so a command that never completes keeps this one waiting.
            while (!awaited.Completed) {
                yield return null;
            }
        }
    }

    /// <summary>
    /// A command that allows you to enable and disable an object after
    /// a certain amount of time. Intended to show loading spinners 
    /// after waiting some time for a command to complete
    /// </summary>
    class WithActivatedObject : Command {
        private readonly IEnumerator command;
        private readonly GameObject spinner;
        private readonly float after;

        public WithActivatedObject(IEnumerator command, GameObject spinner, float after) {
            this.command = command;
            this.spinner = spinner;
            this.after = after;
        }

        protected override IEnumerator execute() {
            // Uses scaled time, unlike InterruptingCow.
            float startTime = Time.time;
            while (command.MoveNext()) {
                // Checked before each yielded step. With after = 0.5, a command that ends within
                // half a second never shows the spinner.
                if (Time.time - startTime > after && !spinner.gameObject.activeSelf) {
                    spinner.gameObject.SetActive(true);
                }
                yield return command.Current;
            }
            // Hidden when the command ends, whether or not it was shown. This is not reached if
            // the coroutine is stopped early.
            spinner.gameObject.SetActive(false);
        }
    }
}

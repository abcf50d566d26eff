/*
 * Wraps coroutine-style commands so that a progress or spinner indicator shows while they run.
 * Each wrapper steps the inner enumerator itself, starts the indicator on the first step that
 * yields, and passes each yielded value through. After the inner enumerator ends, it closes the
 * indicator and yields null until that reports completion. The IFailable overloads run the same
 * logic as a command that still exposes the inner status. Inner commands without their own
 * progress get one that reads 0 until done, then 1.
 */
using System;
using System.Collections;
using cardinal.src.ui.commands;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.localization;

namespace solnerex.core.commands
{
    public static class HydraCommandExtentions
    {
        public static IEnumerator WithProgress(this IEnumerator innerCommand)
        {
            return innerCommand is IHasProgress
                ? innerCommand.WithProgress((IHasProgress)innerCommand)
                : innerCommand.WithProgress(new FakeProgress(innerCommand));
        }

        public static IEnumerator WithProgress(this IEnumerator innerCommand, IHasProgress hasProgress)
        {
            var progress = new ShowProgress(hasProgress);

            // The indicator starts only if the inner enumerator yields at least once; a command
            // that ends on its first MoveNext shows nothing and skips the close step.
            while (innerCommand.MoveNext())
            {
                if (!progress.Started)
                {
                    CommandUtil.Execute(progress);
                }

                yield return innerCommand.Current;
            }

            if (progress.Started)
            {
                progress.Close();
                // Waiting here keeps the wrapper's caller from resuming until the indicator has
                // finished closing.
                while (!progress.Completed)
                {
                    yield return null;
                }
            }
        }

        public static IFailable WithProgress(this IFailable innerCommand)
        {
            return new FailProgress(innerCommand);
        }

        private class FailProgress : Command, IFailable
        {
            private Func<ErrorInfo> getStatus;
            private IEnumerator innerCommand;

            public FailProgress(IFailable innerCommand)
            {
                // The status delegate is taken from the original command, not the wrapped
                // enumerator, so Status reports the inner command's own errors.
                this.innerCommand = ((IEnumerator)innerCommand).WithProgress();
                getStatus = innerCommand.Status;
            }

            ErrorInfo IFailable.Status()
            {
                return getStatus();
            }

            protected override IEnumerator execute()
            {
                while (innerCommand.MoveNext())
                {
                    yield return innerCommand.Current;
                }
            }

            /// <summary>
            /// Completed belongs to this wrapper command, so it turns true once the wrapper's
            /// execute has run through.
            /// </summary>
            bool IFailable.Completed { get { return this.Completed; } }
        }

        public static IEnumerator WithSpinner(this IEnumerator innerCommand)
        {
            var spinner = new ShowSpinner(0f);

            while (innerCommand.MoveNext())
            {
                if (!spinner.Started)
                {
                    CommandUtil.Execute(spinner);
                }

                yield return innerCommand.Current;
            }

            if (spinner.Started)
            {
                spinner.Close();
                while (!spinner.Completed)
                {
                    yield return null;
                }
            }
        }

        public static IFailable WithSpinner(this IFailable innerCommand)
        {
            return new FailSpinner(innerCommand);
        }

        private class FailSpinner : Command, IFailable
        {
            private Func<ErrorInfo> getStatus;
            private IEnumerator innerCommand;

            public FailSpinner(IFailable innerCommand)
            {
                // As with FailProgress, the spinner-wrapped enumerator drives execution while the
                // status still comes from the original command.
                this.innerCommand = ((IEnumerator)innerCommand).WithSpinner();
                getStatus = innerCommand.Status;
            }

            ErrorInfo IFailable.Status()
            {
                return getStatus();
            }

            protected override IEnumerator execute()
            {
                while (innerCommand.MoveNext())
                {
                    yield return innerCommand.Current;
                }
            }

            bool IFailable.Completed { get { return this.Completed; } }
        }

        private class FakeProgress : IHasProgress
        {
            private readonly Command inner;

            public FakeProgress(IEnumerator inner)
            {
                this.inner = inner.AsCommand();
            }

            public float GetPercent()
            {
                // Reports 0 for the whole run and 1 once the command has completed, with no values
                // in between.
                return inner.Completed ? 1 : 0;
            }
        }
    }
}

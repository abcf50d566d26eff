using System;
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.commands;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The Engine collection keeps xUnit from running these tests in parallel with others that
    /// share the global frame loop and scene objects.
    /// </summary>
    [Collection("Engine")]
    public class CommandTests
    {
        private readonly List<string> log = new List<string>();

        public CommandTests()
        {
            // Reset first so no frames or objects from an earlier test leak in. The executor and
            // queue below are then the only ones in the scene.
            PlayerLoop.Reset();
            var managers = new GameObject("Managers");
            managers.AddComponent<CommandExecutor>();
            managers.AddComponent<CommandQueue>();
        }

        /// <summary>
        /// Logs the name and step index once per frame, so the log shows which frame each step ran
        /// on.
        /// </summary>
        private IEnumerator frames(string name, int count)
        {
            for (int i = 0; i < count; i++)
            {
                log.Add(name + i);
                yield return null;
            }
        }

        private IEnumerator forever()
        {
            while (true)
                yield return null;
        }

        /// <summary>
        /// MoveNext always returns true, so this command never ends by itself. Only the timeout can
        /// stop it, and that is what the Interrupted call reports.
        /// </summary>
        private sealed class Listener : IEnumerator, IReceivesInterrupt
        {
            public bool Told;
            public object Current { get { return null; } }
            public bool MoveNext() { return true; }
            public void Reset() { }
            public void Interrupted() { Told = true; }
        }

        [Fact]
        public void ChainRunsInOrderUnderTheFrameLoop()
        {
            var chain = frames("a", 2).Then(() => log.Add("then")).Then(frames("b", 1));

            chain.Execute();

            // Execute runs the first step at once, so "a0" is logged before any frame passes.
            Assert.Equal(new[] { "a0" }, log);
            Assert.True(PlayerLoop.RunUntil(() => chain.Completed, 10));
            Assert.Equal(new[] { "a0", "a1", "then", "b0" }, log);
        }

        [Fact]
        public void InterruptAfterStopsACommandThatRunsTooLongAndTellsIt()
        {
            var listener = new Listener();
            var command = listener.InterruptAfter(0.1f);

            command.AsCommand().Execute();
            PlayerLoop.RunUntil(() => listener.Told, 60);

            Assert.True(listener.Told);
            Assert.Equal(ErrorInfo.INTERRUPTED.Code, command.Status().Code);
        }

        [Fact]
        public void AFailureSkipsThenAndReachesOrElseWithItsStatus()
        {
            ErrorInfo seen = ErrorInfo.NONE;
            var failing = frames("x", 1).Validate(_ => ErrorInfo.DISCONNECTED);

            var chain = failing.ThenMaybe(() => log.Add("then")).OrElse(e => { seen = e; });
            chain.AsCommand().Execute();
            PlayerLoop.RunUntil(() => seen.Failed, 10);

            Assert.Equal(ErrorInfo.DISCONNECTED.Code, seen.Code);
            Assert.DoesNotContain("then", log);
            // OrElse handles the failure, so the chain as a whole ends as a success even though
            // its first step failed.
            Assert.True(chain.Status().Succeeded);
        }

        [Fact]
        public void AnExceptionBecomesAFailedStatus()
        {
            var command = new AtomicAction(() => { throw new InvalidOperationException("boom"); }).WithExceptionHandling();

            command.AsCommand().Execute();

            // -1 is the code an exception turned into a status carries. The exception itself is
            // kept on the status.
            Assert.Equal(-1, command.Status().Code);
            Assert.IsType<InvalidOperationException>(command.Status().Exception);
        }

        // A command that fails under a blocking input context gives the input back.
        [Fact]
        public void ABlockingInputContextIsRemovedWhenItsCommandThrows()
        {
            var contexts = new GameObject("events").AddComponent<UnityEngine.EventSystems.EventSystem>().gameObject.AddComponent<solnerex.core.input.context.InputContextManager>();
            var command = new AtomicAction(() => { throw new InvalidOperationException("boom"); }).WithBlockingInputContext().WithExceptionHandling();

            command.AsCommand().Execute();

            Assert.Equal(-1, command.Status().Code);
            Assert.Null(contexts.ActiveContext);
        }

        [Fact]
        public void TheQueueRunsOneCommandAtATimeInOrder()
        {
            var first = frames("first", 2).AsCommand();
            var second = frames("second", 1).AsCommand();

            first.Enqueue();
            second.Enqueue();

            // The first command starts as soon as it is enqueued. The second waits in the queue
            // until the first completes.
            Assert.Equal(new[] { "first0" }, log);
            Assert.True(Finder.FindOrThrow<CommandQueue>().Contains(second));
            PlayerLoop.RunUntil(() => second.Completed, 10);
            Assert.Equal(new[] { "first0", "first1", "second0" }, log);
        }
    }
}

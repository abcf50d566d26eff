using hydra.tutorials.commands;
using solnerex.core.commands;
using solnerex.core.eventTriggers.clientActions;
using solnerex.core.match.delorean;
using solnerex.core.match.sequence;
using solnerex.core.match.sequence.messages;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class SelectionTests
    {
        private class UnknownAction : ClientAction { }

        [Fact]
        public void TutorialClientActionsBecomeTheirCommandsAndUnknownOnesAreDropped()
        {
            var factory = new ClientActionFactory();
            Assert.IsType<ShowHighlightMessageCommand>(factory.Create(null, new ShowHighlightMessage { key = "hand" }));
            Assert.IsType<Noop>(factory.Create(null, new UnknownAction()));
        }

        [Fact]
        public void ASelectionInsideASequenceReachesTheMatchsFactoryWhichRefusesKindsItHasNoCommandFor()
        {
            PlayerLoop.Reset();
            solnerex.core.Finder.ClearCache();
            var executor = new GameObject("managers").AddComponent<CommandExecutor>();
            var queue = new SelectionQueue(null, executor, hydra.match.delorean.SelectionFactory.Instance);

            queue.Enqueue(new SequenceMessage(default(SequenceID), new SelectionFinished()));
            Assert.True(PlayerLoop.RunUntil(() => !queue.Blocking, 10));
            Assert.Throws<System.ArgumentException>(() => queue.Enqueue(new SequenceMessage(default(SequenceID), new CustomChoiceRequired())));
        }
    }
}

using hydra.tutorials.commands;
using solnerex.core.commands;
using solnerex.core.eventTriggers.clientActions;
using Xunit;

namespace Game.Tests
{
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
    }
}

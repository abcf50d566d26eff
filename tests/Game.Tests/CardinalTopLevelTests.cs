using System.Collections;
using solnerex.core.commands;
using solnerex.core.endorsement;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class CardinalTopLevelTests
    {
        private readonly GameObject managers;

        public CardinalTopLevelTests()
        {
            PlayerLoop.Reset();
            managers = new GameObject("Managers");
            managers.AddComponent<CommandExecutor>();
            managers.AddComponent<CommandQueue>();
        }

        private sealed class DenyingHandler : IRequestHandler<ExitApplicationRequest>
        {
            public IEnumerator Handle(ExitApplicationRequest request)
            {
                request.Deny();
                yield break;
            }
        }

        [Fact]
        public void ExitAskedOfTheEndorserQuitsOnlyWhenNoHandlerDenies()
        {
            var endorser = managers.AddComponent<ExitApplicationEndorser>();
            var handler = new DenyingHandler();
            endorser.Subscribe(handler);

            var denied = new ExitApplication();
            denied.Execute();
            Assert.True(PlayerLoop.RunUntil(() => denied.Completed, 10));

            endorser.Unsubscribe(handler);
            var exit = new ExitApplication();
            exit.Execute();
            Assert.True(PlayerLoop.RunUntil(() => Application.isQuitting, 10));
        }
    }
}

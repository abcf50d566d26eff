/*
 * Boots the program from its first scene, drives the player loop until every boot step reports
 * done, then checks that the account provider and scenarios can be found. The loop and localizer
 * are restored afterward for later tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class StartTests
    {
        [Fact]
        public void TheBootReachesTheFirstMenuWithTheServicesInPlace()
        {
            PlayerLoop.Reset();
            var localizer = L.Localizer;
            try
            {
                Program.CreateFirstScene();

                bool reached = PlayerLoop.RunUntil(() => Program.BootSteps.All(step => step.Item2()), 600);

                // Names the first step whose check still fails, so a timeout shows where the boot
                // stopped.
                Assert.True(reached, "boot stopped before: " + Program.BootSteps.FirstOrDefault(step => !step.Item2())?.Item1);
                Assert.NotNull(solnerex.core.Finder.Find<solnerex.core.account.AccountProvider>());
                Assert.NotNull(solnerex.core.Finder.Find<solnerex.core.progression.Scenarios>());
            }
            finally
            {
                PlayerLoop.Reset();
                L.Localizer = localizer;
            }
        }
    }
}

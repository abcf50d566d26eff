/*
 * Switches to the ranked scene while the rank provider's data loads in parallel and waits for
 * both. It then turns the stored delta into before and after ranks and plays the scene's animation
 * between them. The whole sequence runs as a single command.
 */
namespace cardinal.src.ranked.commands
{
    using System.Collections;
    using cardinal.src.ranked.messages;
    using solnerex.core;
    using solnerex.core.commands;
    using solnerex.core.data.async;

    using cardinal.src.ui.commands;

    /// <summary>
    /// Displays changes to the player's rank after they finish a battle.
    /// </summary>

    public class LegacyDisplayRankDelta : Command
    {
        private readonly RankDelta delta;

        public LegacyDisplayRankDelta(RankDelta delta)
        {
            this.delta = delta;
        }

        protected override IEnumerator execute()
        {
            CommandExecutor exec = Finder.FindOrThrow<CommandExecutor>();
            RankProvider provider = Finder.FindOrThrow<RankProvider>();

            var changeScene = new ChangeScene(SceneName.Ranked);
            var parallelExec = new ExecuteParallel(changeScene, new LoadAsyncData(provider));
            exec.Execute(parallelExec);

            // The scene change is awaited on its own first, so a spinner can be shown in the new
            // scene if the data load is still running.
            while (changeScene.Completed == false)
            {
                yield return null;
            }

            // The spinner appears only when loading outlasts the scene change. It is closed and
            // awaited before ranks are calculated, so it is gone before the animation starts.
            if (!parallelExec.Completed)
            {
                ShowSpinner spinner = new ShowSpinner(0f);
                exec.Execute(spinner);

                while (!parallelExec.Completed)
                {
                    yield return null;
                }

                yield return spinner.CloseAndWait();
            }

            IRank from = provider.CalculateRank(this.delta.CachedLegendRank, this.delta.OldProgression);
            IRank to = provider.CalculateRank(this.delta.NewLegendRank, this.delta.NewProgression);

            UnityEngine.Debug.LogFormat("RANK DEBUG -- ({0} stars, {1} legend) ==> ({2} stars, {3} legend)", this.delta.OldProgression, this.delta.CachedLegendRank, this.delta.NewProgression, this.delta.NewLegendRank);

            RankedScene scene = Finder.FindOrThrow<RankedScene>();
            yield return scene.Animate(from, to);
        }
    }
}

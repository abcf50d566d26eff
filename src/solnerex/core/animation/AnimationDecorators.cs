/*
 * Wraps a RenderAnimator in a Command. Run() creates the command, and running it waits on the
 * animator's AnimationSignal for "Unblock", passing each step of that wait through.
 */
using solnerex.core.commands;

namespace solnerex.core.animation
{
    public static class AnimationDecorators
    {
        public static RunRenderAnimator Run(this RenderAnimator animator)
        {
            return new RunRenderAnimator(animator);
        }
    }

    public class RunRenderAnimator : Command
    {
        private readonly RenderAnimator instance;

        public RunRenderAnimator(RenderAnimator instance)
        {
            this.instance = instance;
        }

        protected override System.Collections.IEnumerator execute()
        {
            // A destroyed animator compares equal to null in Unity, so the command ends at once
            // with a warning instead of waiting.
            if (instance == null)
            {
                UnityEngine.Debug.LogWarning("Skipping run render animator, instance already destroyed.");
                yield break;
            }
            Command wait = GameObjectUtil.GetComponentForced<AnimationSignal>(instance).GetWaitForSignal("Unblock");
            foreach (object step in wait)
            {
                yield return step;
            }
        }
    }
}

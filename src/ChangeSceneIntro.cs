using System.Collections;
using solnerex.core;
using solnerex.core.commands;

/// <summary>
/// Runs the newly loaded scene's intro: every registered scene transition fades in, layer by
/// layer, and the command completes once the last layer has.
/// </summary>
public class ChangeSceneIntro : Command
{
	protected override IEnumerator execute()
	{
		yield return Finder.FindOrThrow<SceneTransitionProvider>().FadeIn();
	}
}

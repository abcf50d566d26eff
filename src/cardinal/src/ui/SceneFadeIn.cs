/*
 * On Start, executes a ChangeSceneIntro command through the CommandExecutor that Finder locates.
 */
using UnityEngine;
using solnerex.core;
using solnerex.core.commands;

namespace cardinal.src.ui
{
	public sealed class SceneFadeIn : MonoBehaviour
	{
		void Start() {
			Finder.FindOrThrow<CommandExecutor>().Execute(new ChangeSceneIntro());
		}
	}
}

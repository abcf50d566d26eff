/*
 * Waits one frame at a time until a StoryLandingScene exists, then hands it the root's landing
 * node. The scene waits for that Init call before building its UI.
 */
using System;
using System.Collections;
using cardinal.src.stories.data;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using hydra.enums;
using UnityEngine;
using Object = UnityEngine.Object;

namespace cardinal.src.stories.storylanding
{
	public class LoadSelectedStory : Command
	{
		private readonly StoryRootComponent root;

		public LoadSelectedStory(StoryRootComponent root)
		{
			if (root == null)
				throw new ArgumentNullException();

			this.root = root;
		}

		protected override IEnumerator execute()
		{
			StoryLandingScene scene;

			while (!Finder.TryFind(out scene))
			{
				yield return null;
			}

			scene.Init(root.LandingNode);
		}
	}
}

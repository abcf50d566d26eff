/*
 * Refreshes the story roots named by a set of purchased products. It gathers the distinct story
 * names, loads Stories first if they are not yet initialized, then refreshes every matching root
 * in parallel behind a spinner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cardinal.src.stories;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.@async;
using solnerex.core.localization;
using UnityEngine;

namespace cardinal.src.entitlements {
	public class PostEntitlementRefresh : Command {

		private readonly List<HydraProductData> products;

		public PostEntitlementRefresh(IEnumerable<HydraProductData> products) {
			// Copies the sequence, so later changes by the caller do not affect this command.
			this.products = new List<HydraProductData>(products);
		}

		protected override IEnumerator execute() {
			List<Command> commands = new List<Command>();

			// Products with null or empty StoryNames add nothing, and the set removes repeats:
			// ["a","b"] and ["b"] give {a, b}.
			var storyNames =
					new HashSet<String>((from product in products where product.StoryNames != null && product.StoryNames.Length > 0 from storyname in product.StoryNames select storyname));

			// With no story names nothing runs and no spinner is shown.
			if (storyNames.Count > 0) {
				Command cmd;
				Stories stories = Finder.FindOrThrow<Stories>();
				if (!stories.Initialized) {
					cmd = new LoadAsyncData(stories);
				} else {
					cmd = null;
				}

				// Only roots whose key is in the set are refreshed.
				cmd = ((cmd.Then(new ExecuteParallel(from x in stories.Roots where storyNames.Contains(x.Key) select x.Value.Refresh().AsCommand()))))
						.AsCommand();
				commands.Add(cmd);
			}

			if (commands.Count > 0) {
				// The spinner is shown while the whole parallel group runs.
				yield return (new ExecuteParallel(commands)).WithSpinner();
			}
		}
	}
}

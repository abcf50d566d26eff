/*
 * Store button on the story landing scene that offers only the products belonging to the current
 * story. It shows a registration prompt before the purchase flow when one is needed, and after a
 * successful purchase it refreshes the story roots that the product unlocks.
 */
using cardinal.src.login.anonymous.commands;
using cardinal.src.stories;
using cardinal.store.ui;
using solnerex.core;
using solnerex.core.commands;
using hydra.enums;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.stories.storylanding
{
    [RequireComponent(typeof(Button))]
    public class StoryLandingStoreButton : StoriesPurchaseDialog
    {
        StoryLandingScene scene;

        public override IEnumerable<HydraProductData> Products
        {
            get
            {
                return products.GetStoryProductsByStoryName(scene.StoryName, false);
            }
        }

        protected override void start()
        {
            base.start();
            // The scene is looked up after base start, and Products reads scene.StoryName, so
            // Products can't be used before this runs.
            Finder.FindOrThrow(out scene);
        }

        protected override IEnumerator onPurchaseSuccess(HydraProductData product)
        {
            yield return base.onPurchaseSuccess(product);

            // Only root stories whose key appears in the product's StoryNames are refreshed, all
            // at once behind a spinner.
            var storiesToRefresh = Stories
                .Find()
                .Roots
                .Where(x => product.StoryNames.Contains(x.Key))
                .Select(x => x.Value.Refresh().AsCommand());

            yield return new ExecuteParallel(storiesToRefresh).WithSpinner();
        }

        protected override IEnumerator onClick()
        {
            if (ShowStoreRegistrationNag.ShouldShow())
            {
                yield return new ShowStoreRegistrationNag();
            }

            yield return base.onClick();
        }
    }
}

/*
 * Whenever the story node model changes, builds one UI copy of a prototype for each child of the
 * node. All copies go under one shared root, or are split by difficulty between a normal root and
 * an epic root.
 */
using cardinal.src.stories.data;
using solnerex.core.data.composition;
using hydra.enums;
using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.stories.storylanding
{
    public class StoryNodeChildArea : Subscriber<StoryNodeComponent>
    {
        [SerializeField] SubscriptionProvider prototype;
        [SerializeField] Transform allRoot;
        [SerializeField] Transform normalRoot;
        [SerializeField] Transform epicRoot;

        List<SubscriptionProvider> children = new List<SubscriptionProvider>();

        protected override void start()
        {
            // The prototype stays in the hierarchy as an inactive template; each clone is
            // reactivated in instantiateChild.
            prototype.gameObject.SetActive(false);
        }

        protected override void modelChanged()
        {
            // Copies made for the previous model are destroyed first, so children don't accumulate
            // across model changes.
            foreach (var child in children)
            {
                Destroy(child.gameObject);
            }

            children.Clear();

            // Assigning allRoot turns off the difficulty split entirely, and normalRoot and
            // epicRoot are then unused.
            if (allRoot != null)
            {
                foreach (var child in Model.Children)
                {
                    instantiateChild(child, allRoot);
                }
            }
            else
            {
                foreach (var child in Model.Children)
                {
                    var difficulty = child.Composition.GetOne<StoryDifficultyLevelData>().Difficulty;
                    // Only Normal goes to normalRoot; every other difficulty value lands in
                    // epicRoot.
                    var root = difficulty == DifficultyLevel.Normal ? normalRoot : epicRoot;

                    instantiateChild(child, root);
                }
            }
        }

        void instantiateChild(StoryNodeComponent child, Transform root)
        {
            var subscriptionProvider = Instantiate(prototype, root);
            subscriptionProvider.gameObject.SetActive(true);
            subscriptionProvider.Data = child.Composition;
            children.Add(subscriptionProvider);
        }
    }

}

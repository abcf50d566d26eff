/*
 * Sets the attached Image's material to a story-specific deck-select mat whenever the story node
 * model changes. The story name comes from the first node with a non-empty name, starting at the
 * model and walking up through its parents. If no node in the chain has a name, the material is
 * left as it was.
 */
using cardinal.src.stories.data;

using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.deck.selection
{
    public class StoryBannerSelection : Subscriber<StoryNodeComponent>
    {
        private Image image;
        
        private const string RESOURCE_PATH = "Stories/{0}/DeckSelect/DeckselectStoryMat";

        public StoryBannerSelection()
        {
        }

        private void Awake()
        {
            image = GetComponent<Image>();
        }

        protected override void modelChanged()
        {
            StoryNodeComponent storyModel = model;

            while (string.IsNullOrEmpty(storyModel.StoryName))
            {
                if (storyModel.Parent != null)
                {
                    storyModel = storyModel.Parent;
                }
                else
                {
                    return;
                }
            }

            Material mat = Resources.Load<Material>(string.Format(RESOURCE_PATH, storyModel.StoryName));
            image.material = mat;
        }
    }
}

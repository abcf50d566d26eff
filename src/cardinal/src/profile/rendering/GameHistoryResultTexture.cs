/*
 * Picks the Win or Loss sprite for a match history entry's result image.
 */
using cardinal.src.profile.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.profile.rendering
{
    class GameHistoryResultTexture : VersionedSubscriber<GameHistoryItemData>
    {
        [SerializeField]
        private Sprite Win;
        [SerializeField]
        private Sprite Loss;
        [SerializeField] 
        private Image targetImage;

        protected override void dirtyUpdate()
        {
            // Only a Loss outcome shows the Loss sprite, and every other outcome falls through to
            // Win.
            if (model.MatchHistory.Outcome == MatchEndModel.Outcomes.Loss)
            {
                targetImage.sprite = Loss;
            }
            else
            {
                targetImage.sprite = Win;
            }
        }
    }
}

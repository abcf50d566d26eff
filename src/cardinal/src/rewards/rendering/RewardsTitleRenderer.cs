using cardinal.src.rewards.data;

using UnityEngine;

namespace cardinal.src.rewards.rendering {
    /// <summary>
    /// Subscriber component that, given 'achievement title data',
    /// displays the localized title.
    /// </summary>
    public class RewardsTitleRenderer: Subscriber<AchievementTitleData> {
        /// <summary>
        /// Invoked when model is changed()
        /// Sets the FreeTypePluginTextArea's
        /// text to localized title.
        /// </summary>
        protected override void modelChanged() {
            // Runs on every model change; a FreeTypePluginTextArea must sit on the same GameObject
            // or GetComponent returns null here.
            GetComponent<FreeTypePluginTextArea>().Text = model.LocalizedTitle;
        }
    }
}

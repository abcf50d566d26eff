/*
 * Shows a guild's standing as a horizontally scaled progress bar and its rank as a number and a
 * localized label. Awake shows an empty bar and '?' placeholders until dirtyUpdate fills them from
 * the model.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.dailyGoals
{
    public class ProfileGuildRenderer : VersionedView<IGuildStatus>
    {
        [SerializeField] private RectTransform progressBar = null;
        [SerializeField] private Text rankNumberLabel = null;
        [SerializeField] private Text rankStringLabel = null;

        private void Awake()
        {
            progressBar.transform.localScale = new Vector3(0, 1, 1);
            rankNumberLabel.text = "?";
            rankStringLabel.text = L.LT("guild.rankLabel", "?");
        }

        protected override void dirtyUpdate()
        {
            // ProgressPercent is used directly as the x scale, so 1 fills the bar.
            progressBar.transform.localScale = new Vector3(Model.ProgressPercent, 1, 1);
            rankNumberLabel.text = Model.Rank.ToString();
            rankStringLabel.text = L.LT("guild.rankLabel", Model.Rank);
        }
    }
}

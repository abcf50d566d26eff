/*
 * Shows how many deck cards the model counts for the configured color, in the Text on the same
 * object; Awake blanks the label until the first update.
 */
using UnityEngine;
using cardinal.src.cardsScreen.data;
using hydra.enums;
using UnityEngine.UI;

namespace cardinal.src.cardsScreen
{
    [RequireComponent(typeof(Text))]
    class ColorCountRenderer : VersionedSubscriber<DeckCountsByColor>
    {
        [SerializeField] Colors color;
        Text label;

        void Awake()
        {
            label = gameObject.GetComponentOrThrow<Text>();
            label.text = string.Empty;
        }
        protected override void dirtyUpdate()
        {
            int cnt;
            // A color missing from Counts leaves cnt at 0, so the label then shows 0.
            model.Counts.TryGetValue(color, out cnt);
            label.text = cnt.ToString();
        }
    }
}

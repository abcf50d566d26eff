/*
 * On each dirty update, enables every listed image when SoulMode is on and disables them all when
 * it is off.
 */
using cardinal.src.cardsScreen.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.deckEditor.composition.uguiRenderer
{
    internal class ViewPremiumButtonController : VersionedSubscriber<SoulMode>
    {
        /// <summary>
        /// Filled in the inspector; an empty array makes dirty updates do nothing.
        /// </summary>
        [SerializeField] private Image[] imagesToDisable = default(Image[]);

        protected override void dirtyUpdate()
        {
            for (var i = 0; i < imagesToDisable.Length; i++)
            {
                imagesToDisable[i].enabled = model.IsOn;
            }
        }
    }
}

using cardinal.cards.data;

using cardinal.src.ui;

using UnityEngine;

namespace cardinal.src.rewards {
    /// <summary> 
    /// Convert card image data to a usable sprite
    /// </summary>
    /// <para>
    /// Take <see cref="CardImageData"/> and convert it into a sprite available
    /// through the resource manager 
    /// and apply
    /// that sprite to the currently attached <see cref="ResourceSprite"/> image.
    /// </para>
    [RequireComponent(typeof(ResourceSprite))]
    public class SetImageFromCardImageData : Subscriber<CardImageData> {

        /// <summary> 
        /// Render card image data
        /// </summary>
        protected override void modelChanged() {
            GetComponent<ResourceSprite>().AssetName = model.Image;
        }
        
    }
}

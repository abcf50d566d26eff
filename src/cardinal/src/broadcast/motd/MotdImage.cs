/*
 * Shows the subscribed sprite on the attached UI Image, refreshing once in Awake and again on each
 * model change. With no model or no sprite it falls back to the serialized default sprite.
 */
using solnerex.core;
using UnityEngine;

namespace cardinal.src.broadcast.motd
{
    [RequireComponent(typeof(UnityEngine.UI.Image))]
    public class MotdImage : Subscriber <dialogs.dataComponents.SpriteData>
    {
        [SerializeField]
        private Sprite defaultSprite;

        private UnityEngine.UI.Image image;

        void Awake()
        {
            GameObjectUtil.GetComponentOrThrow(this, out image);
            updateImageIfNeeded();
        }

        protected override void modelChanged()
        {
            base.modelChanged();

            updateImageIfNeeded();
        }

        private void updateImageIfNeeded()
        {
            // Does nothing until Awake has fetched the image.
            if (image != null)
            {
                if (model != null && model.Sprite != null)
                {
                    image.sprite = model.Sprite;
                }
                else
                {
                    image.sprite = defaultSprite;
                }
            }
        }
    }
}

/*
 * A button that steps the selectable deck avatar forward or backward depending on isIncrement. It
 * is interactable only while the model reports the avatar as selectable.
 */
namespace cardinal.src.cardsScreen
{
    using UnityEngine;
    using UnityEngine.UI;
    using cardinal.src.cardsScreen.data;

    [RequireComponent(typeof(Button))]
    public class PageSelectedAvatar : VersionedSubscriber<SelectableDeckAvatar>
    {
        [SerializeField] private bool isIncrement;

        private Button button;

        void Awake()
        {
            this.button = GameObjectUtil.GetComponentOrThrow<Button>(this.gameObject);
            // The button stays disabled until the first modelChanged, so a click can't reach Step
            // before a model is bound.
            this.button.interactable = false;
            this.button.onClick.AddListener(this.handle);
        }

        protected override void modelChanged()
        {
            base.modelChanged();
            this.button.interactable = this.model.Selectable;
        }

        private void handle()
        {
            this.model.Step(this.isIncrement);
        }

        /// <summary>
        /// Intentionally empty: this view reacts only through modelChanged and clicks.
        /// </summary>
        protected override void dirtyUpdate()
        {
            
        }
    }
}

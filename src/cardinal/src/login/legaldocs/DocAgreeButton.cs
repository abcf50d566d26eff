/*
 * Keeps the agree button disabled until the legal docs model reports its required toggles checked,
 * re-reading that state on each model update. The button is exposed so other code can hook its
 * click.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.login.legaldocs
{
    [RequireComponent(typeof(Button))]
    public class DocAgreeButton : VersionedSubscriber<LegalDocsData>
    {
        Button button;

        public Button Button
        {
            get { return button; }
        }

        void Awake()
        {
            GameObjectUtil.GetComponentOrThrow(this, out button);
            button.interactable = false;
        }

        protected override void dirtyUpdate()
        {
            button.interactable = model.RequiredTogglesChecked;
        }
    }
}

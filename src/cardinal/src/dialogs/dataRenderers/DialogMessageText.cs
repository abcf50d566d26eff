/*
 * Shows the localized text of the subscribed DialogMessageData in the Text on this object. The
 * label is cleared in Awake, so it stays blank until the first dirty update.
 */
using solnerex.core.data.composition;
using solnerex.core.localization;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.dialogs.dataRenderers
{
    [RequireComponent(typeof(Text))]
    public class DialogMessageText : VersionedSubscriber<DialogMessageData>
    {

        private Text label;

        private void Awake()
        {
            label = GameObjectUtil.GetComponentOrThrow<Text>(transform);
            label.text = null;
        }

        protected override void dirtyUpdate()
        {
            label.text = model.Text.DisplayText;
        }
    }
}

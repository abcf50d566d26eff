/*
 * Keeps a Toggle and a filtered card set's inclusion in sync both ways. dirtyUpdate pushes the
 * model's Included flag onto the toggle, and user changes call the model's Toggle. The listener is
 * added in Awake and removed in onDestroy. On the tablet platform, the toggle also joins the
 * nearest parent ToggleGroup in start.
 */
using cardinal.src.deckEditor.composition.components;
using solnerex.core.data;
using solnerex.core.platform;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.deckEditor.composition.renderer
{
    public class CardSetToggleController : VersionedSubscriber<FilteredCardSetData>
    {
        private const uint TABLET_PLATFORM = 2u;

        private Toggle toggle;

        public CardSetToggleController()
        {
        }

        private void Awake()
        {
            toggle = GetComponent<Toggle>();
            toggle.onValueChanged.AddListener(toggleChanged);
        }

        protected override void start()
        {
            if (PlatformUtil.CurrentPlatform == TABLET_PLATFORM)
            {
                toggle.group = GetComponentInParent<ToggleGroup>();

                if (toggle.group != null)
                {
                    toggle.group.RegisterToggle(toggle);
                }
            }
        }

        protected override void onDestroy()
        {
            toggle.onValueChanged.RemoveListener(toggleChanged);
        }

        protected override void dirtyUpdate()
        {
            // Setting isOn raises onValueChanged when the value actually changes, which calls
            // model.Toggle with the value just read.
            toggle.isOn = model.Included;
        }

        private void toggleChanged(bool isOn)
        {
            model.Toggle(isOn);
        }
    }
}

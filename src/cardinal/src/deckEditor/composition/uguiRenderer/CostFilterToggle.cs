/*
 * Binds a UI Toggle to one cost value of a CostFilter. A user change that differs from the model
 * requests a toggle, and each dirty update sets the toggle from the model. While the tip
 * preference is on, the first such change also shows a cost filter tip, with mobile or desktop
 * text chosen by platform.
 */
using cardinal.preferences;
using cardinal.src.tutorials;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.settings.serverSettings.definitions;
using hydra.deckeditor.commands;
using hydra.deckeditor.data;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.deckEditor.composition.uguiRenderer
{

    [RequireComponent(typeof(Toggle))]
    public class CostFilterToggle : FilterToggle<CostFilter, int>
    {
        private Toggle toggle;

        [UsedImplicitly]
        public CostFilterToggle()
        {
        }

        private void Awake()
        {
            toggle = gameObject.GetComponentOrThrow<Toggle>();
            toggle.onValueChanged.AddListener(onChange);
            // Starts off until the first dirty update supplies the model's state.
            toggle.isOn = false;
        }

        private void onChange(bool isOn)
        {
            // Changes that already match the model, such as the isOn write in dirtyUpdate, are
            // ignored, so model updates never request another toggle.
            if (Model != null && isOn != Model.IsSelected(ButtonValue))
            {
                requestToggle();
                if (Prefs.ShowCostFilterTip)
                {
                    // The platform picks which tip text key is shown.
                    var key = Application.isMobilePlatform ? "costfilter.firsttimeselection.mobile.label" : "costfilter.firsttimeselection.desktop.label";
                    // Set the setting to false before we even request the dialog box so it won't come up more than once if the player clicks fast enough.
                    Prefs.ShowCostFilterTip.Set(false);
                    Finder.FindOrThrow<TutorialMessageControl>().ShowMessage(key, true, true);
                }
            }
        }

        protected override void dirtyUpdate()
        {
            toggle.isOn = Model.IsSelected(ButtonValue);
        }
    }
}

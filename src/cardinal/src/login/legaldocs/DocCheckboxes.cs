/*
 * Binds the read-all and eighteen-plus toggles to LegalDocsData in both directions. Awake hides
 * and unchecks both toggles and attaches the callbacks. A new model shows the read-all toggle,
 * shows the age toggle only when the model requires it, and unchecks both. Model updates copy the
 * checked values into the toggles. Toggle changes write back through setters that mark the model
 * dirty only on a real change, which stops the round trip.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Toggle = UnityEngine.UI.Toggle;

namespace cardinal.src.login.legaldocs
{
    public class DocCheckboxes : VersionedSubscriber<LegalDocsData>
    {
        [SerializeField]
        Toggle readAll = null;
        [SerializeField]
        Toggle eighteenPlus = null;

        void Awake()
        {
            awakeToggle(readAll, onReadToggleChanged);
            awakeToggle(eighteenPlus, onAgeToggleChanged);
        }

        void awakeToggle(Toggle toggle, UnityAction<bool> callback)
        {
            toggle.gameObject.SetActive(false);
            toggle.isOn = false;
            toggle.onValueChanged.AddListener(callback);
        }

        void modelChangeToggle(Toggle toggle, bool isActive)
        {
            toggle.gameObject.SetActive(isActive);
            toggle.isOn = false;
        }

        protected override void modelChanged()
        {
            base.modelChanged();

            modelChangeToggle(readAll, true);
            modelChangeToggle(eighteenPlus, model.ShowEighteenPlusToggle);
        }

        protected override void dirtyUpdate()
        {
            readAll.isOn = model.DocsReadChecked;
            eighteenPlus.isOn = model.EighteenPlusChecked;
        }

        void onReadToggleChanged(bool isOn)
        {
            if (model != null)
            {
                model.DocsReadChecked = isOn;
            }
        }

        void onAgeToggleChanged(bool isOn)
        {
            if (model != null)
            {
                model.EighteenPlusChecked = isOn;
            }
        }
    }
}
